/*
 * Stores a checked flag; the setter toggles goMark's active state only when the value actually
 * changes.
 */
using UnityEngine;

public class UIToogleButton : MonoBehaviour {

	[SerializeField] protected bool _check_state = false;
	[SerializeField] public GameObject goMark;
	public bool Check 
	{ 
		get  
		{  
			return _check_state;
		}  
		set
		{
			if(_check_state != value) 
			{
				_check_state = value;
				goMark.SetActive(_check_state);    
			}
		}
	}
}
