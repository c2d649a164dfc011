/*
 * On Awake, writes a fixed version string into the UILabel on the same GameObject.
 */
using UnityEngine;

public class GetBuildVersion : MonoBehaviour {
	private UILabel m_label;

	void Awake () {
		// Needs a UILabel on this GameObject, or the next line throws.
		m_label = GetComponent<UILabel>();
		// Concatenating the int gives the text "v-1".
		m_label.text = "v-" + 1;
	}
}
