/*
 * Places one numbered explanation row 78 units below the previous one and fills it with a 1-based
 * number and the text keyed by its 0-based index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExplainBox : MonoBehaviour
{
	public TextMesh _indexText;
	public TextMesh _explainText;

	public void Init(int index){

		transform.localPosition = new Vector3 (-244, 214 - 78 * index, -1f);
		_indexText.text = (index + 1).ToString();
		_explainText.text = TextManager.GetText ("explain_msg" + index);
	}
}
