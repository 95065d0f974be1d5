/*
 * Builds the prop handle that matches a PropData's serial number and passes on whether it belongs
 * to the player; serials outside 1 to 5 return null.
 */
using UnityEngine;
public class PropsFactory {
	
	public PropsFactory(){}
    public static IPropHandle PropFactoryMethod(bool isPlayer, PropData pd)
    {       
        IPropHandle ip = null;
        // The serial also becomes PIndex, which sets the preemption order within one PropType.
        switch(pd.SerialNum)
        {
            case 1:
                ip = new AddTimePropHandle(isPlayer, pd);
                break;
            case 2:
                ip = new FiveCoinsPropHandle(isPlayer, pd);
                break;
            case 3:
                ip = new AutoAnsPropHandle(isPlayer, pd);
                break;
            case 4:
                ip = new DoubleCoinsPropHandle(isPlayer, pd);
                break;
            case 5:
                ip = new FrogPropHandle(isPlayer, pd);
                break;
        }
        return ip;
    }
}
