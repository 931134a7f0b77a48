using UnityEngine;

/// <summary>
/// The language settings of one text: its font style and text id (-1 when unset), and the text ids
/// of a label built from several texts.
/// </summary>
public class Language_StyleAttach : MonoBehaviour {

	public int font_style = -1;
	public int text_ID = -1;
	public int[] text_IDs;
}
