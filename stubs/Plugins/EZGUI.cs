// Stand-in for the EZ GUI plug-in: the controls the game's scripts use, holding their texts, values,
// states, sizes and list items. Nothing is drawn; a press is the host calling, by name, the method
// the scene wires to the control. Not the plug-in's code; written from the scripts' calls.
using System.Collections.Generic;
using UnityEngine;

public abstract class SpriteRoot : MonoBehaviour
{
	public float width;
	public float height;
	public Rect uvRect = new Rect(0, 0, 1, 1);

	public void SetSize(float width, float height)
	{
		this.width = width;
		this.height = height;
	}

	public void SetUVs(Rect uv)
	{
		uvRect = uv;
	}
}

// A control's text is shown by the SpriteText of its child "control_text".
public abstract class AutoSpriteControlBase : SpriteRoot
{
	public bool controlIsEnabled = true;

	public virtual string Text
	{
		get { return Label.Text; }
		set { Label.Text = value; }
	}

	private SpriteText Label
	{
		get
		{
			GameObject label = transform.Find("control_text").gameObject;
			SpriteText text = label.GetComponent<SpriteText>();
			return text != null ? text : label.AddComponent<SpriteText>();
		}
	}
}

public class UIButton : AutoSpriteControlBase
{
}

// A button that opens its URL when pressed.
public class UIBtnWWW : UIButton
{
	public string URL;
}

public class UIStateToggleBtn : AutoSpriteControlBase
{
	private List<string> stateNames = new List<string>();
	private int state;

	public void SetToggleState(int s)
	{
		state = s;
	}

	public void SetToggleState(string stateName)
	{
		if (!stateNames.Contains(stateName))
			stateNames.Add(stateName);
		state = stateNames.IndexOf(stateName);
	}

	public int ToggleState()
	{
		return state;
	}

	internal override void Copied()
	{
		stateNames = new List<string>(stateNames);
	}

	public string StateName
	{
		get { return state < stateNames.Count ? stateNames[state] : state.ToString(); }
	}
}

public class UISlider : AutoSpriteControlBase
{
	private float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}

public class UIProgressBar : AutoSpriteControlBase
{
	private float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}

public class SpriteText : MonoBehaviour
{
	private string text = "";

	public TextAsset font;
	public float characterSize = 1f;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}
}

public interface IUIListObject
{
}

public class UIListItemContainer : MonoBehaviour, IUIListObject
{
}

// The items are copies of a prefab made children of the list.
public class UIScrollList : MonoBehaviour
{
	private List<UIListItemContainer> items = new List<UIListItemContainer>();

	public bool touchScroll = true;
	public float ScrollPosition;

	public void ScrollListTo(float pos)
	{
		ScrollPosition = Mathf.Clamp01(pos);
	}

	internal override void Copied()
	{
		items = new List<UIListItemContainer>();
	}

	public IUIListObject GetItem(int index)
	{
		return items[index];
	}

	public IUIListObject CreateItem(GameObject prefab)
	{
		GameObject copy = (GameObject)Object.Instantiate(prefab);
		copy.transform.parent = transform;
		UIListItemContainer item = copy.GetComponent<UIListItemContainer>();
		if (item == null)
			item = copy.AddComponent<UIListItemContainer>();
		items.Add(item);
		return item;
	}
}

public class UIManager : MonoBehaviour
{
	public enum POINTER_TYPE
	{
		MOUSE,
		TOUCHPAD,
		AUTO_TOUCHPAD,
		RAY,
		MOUSE_AND_RAY,
		TOUCHPAD_AND_RAY
	}

	public POINTER_TYPE pointerType = POINTER_TYPE.MOUSE;
}
