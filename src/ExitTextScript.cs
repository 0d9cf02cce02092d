/*
 * Quits the application once a mouse press that began on this object's collider is released.
 */
using UnityEngine;
using UnityEngine.UI;


public class ExitTextScript : MonoBehaviour
{
	
	
	void Start ()
	{
		
	}

	void OnMouseUp ()
	{
		// Ignored while running inside the Unity editor.
		Application.Quit ();

	}
	
}
