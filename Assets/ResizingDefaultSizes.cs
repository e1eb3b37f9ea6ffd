/*
 * Lazily created singleton holding the reference resolution, 735 by 550; the getter builds a
 * persistent GameObject when no instance exists, and Awake makes any copy placed in a scene the
 * instance instead.
 */
using UnityEngine;

public class ResizingDefaultSizes : MonoBehaviour {
	
	private static ResizingDefaultSizes instance;
	public static ResizingDefaultSizes Instance
	{
		get
		{
			if(instance==null)
			{
				GameObject _resizingDefaultSizes = new GameObject();
            instance = _resizingDefaultSizes.AddComponent<ResizingDefaultSizes>();
            _resizingDefaultSizes.name = "ResizingDefaultSizes";
            DontDestroyOnLoad(_resizingDefaultSizes);
			}
			return instance; 
		}
	}
	
	void Awake()
	{
			instance = this;
	}
	public float DefaultResolutionWidth = 735;
	public float DefaultResolutionHeight = 550;
	
}
