/// <summary>
/// A single shared holder, created on first access to Instance, for the two integers type and
/// typeCount, which SetKind overwrites together.
/// </summary>
public class KindManager{

	private static KindManager _instance;

	public int type;

	public int typeCount;

	private KindManager(){
		
	}

	public static KindManager Instance{
		get{
			if(_instance==null){
				_instance=new KindManager();
				return _instance;
			}else{
				return _instance;
			}
		}
	}

	public void SetKind(int a,int b){
		type=a;

		typeCount=b;
	}
}
