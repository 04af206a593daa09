using UnityEngine;

public class SingeltonBase<T> : MonoBehaviour where T : Component {
	private static T _instance;
	
	public static T Instance {
		get {
			if (_instance == null) {
				// Falls back to finding the instance in the scene, then to creating a hidden one.
				_instance = FindObjectOfType(typeof(T)) as T;
				
				if (_instance == null) {
					GameObject obj = new GameObject ();
					obj.hideFlags = HideFlags.HideAndDontSave;
					_instance = obj.AddComponent (typeof(T)) as T;
				}
				
			}
			
			return _instance;
		}
	}
	
	public virtual void Awake () {
		DontDestroyOnLoad (this.gameObject);
		
		// The first instance to wake, or the one Instance already found, is kept and later copies
		// destroy their own object, so each type has one instance across scenes.
		if (_instance == null) {
			_instance = this as T;
		} else if (_instance != this) {
			Destroy(this.gameObject);
		}
	}
}
