/*
 * Keeps one registry that maps event type strings to lists of Callback delegates, used through the
 * static registerEvent, deleteEvent and dispatchEvent methods. All three work on a single lazily
 * created instance and lock on it, so registration, removal and dispatch on different threads do
 * not interleave. Dispatch calls the callbacks for a type in registration order, passing the same
 * data object to each.
 */
using System.Collections;

public class EventListener {
	
	public delegate void Callback(object target);
	/// <summary>
	/// Keys are event type strings; each value is a synchronized ArrayList of Callback delegates,
	/// and a key is removed once its list becomes empty.
	/// </summary>
	private Hashtable map;
	private static EventListener _instance;

	public EventListener() {
		map = new Hashtable ();
	}

	private static EventListener instance {
		get {
			if(_instance == null) {
				_instance = new EventListener(); 
			}

			return _instance;
		}
	}

	/// <summary>
	/// 注册事件
	/// </summary>
	/// <param name="type">事件类型</param>
	/// <param name="callback">回调事件</param>
	public static void registerEvent(string type, Callback callback) {
		lock (instance) {
			if(!instance.map.Contains(type)) {
				instance.map.Add(type, ArrayList.Synchronized(new ArrayList()));
			}

			ArrayList callbackList = (ArrayList)instance.map[type];
			// Delegate equality makes a second registration of the same method on the same target
			// do nothing.
			if(!callbackList.Contains(callback)) {
				callbackList.Add(callback);
			}	
		}		
	}

	/// <summary>
	/// 删除指定事件
	/// </summary>
	/// <returns>指定事件剩余数量</returns>
	/// <param name="type">事件类型</param>
	/// <param name="callback">回调事件,null为删除所有事件</param>
	public static int deleteEvent(string type, Callback callback) {
		lock (instance) {
			ArrayList callbackList = null;
		
			if(instance.map.Contains(type)) {
				callbackList = (ArrayList)instance.map[type];
				callbackList.Remove(callback);
				if(callbackList.Count == 0) {
					instance.map.Remove (type);
				}
			}
			// Returns 0 for an unknown type, otherwise the number of callbacks left, which is also
			// 0 when the key was just dropped.
			return callbackList == null ? 0: callbackList.Count;
		}
	}
		
	/// <summary>
	/// Dispatchs the event.
	/// </summary>
	/// <param name="type">事件类型</param>
	/// <param name="data">事件的入参</param>
	public static void dispatchEvent(string type, object data) {
		lock (instance) {
			if(instance.map.Contains(type)) {
				// Looping over a copy lets a callback register or delete callbacks for this type
				// during dispatch without changing this loop; the lock is reentrant, so such calls
				// from a callback do not block.
				ArrayList callbackList = new ArrayList((ArrayList)instance.map[type]);
				for(int i = 0;i < callbackList.Count; i++) {
					Callback callback = (Callback)callbackList[i];
					callback(data);
				}
			}
		}
	}

}
