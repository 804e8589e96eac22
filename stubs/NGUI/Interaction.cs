// Stand-in for NGUI: UICamera notifications, UIButton clicks and UIKeyNavigation.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject selectedObject { get; set; }

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool isEnabled = true;

	void OnClick()
	{
		if (isEnabled && enabled)
			EventDelegate.Execute(onClick);
	}
}

public class UIKeyNavigation : MonoBehaviour
{
	/// <summary>
	/// Only stored here; NGUI selects this object at start when set.
	/// </summary>
	public bool startsSelected;
}
