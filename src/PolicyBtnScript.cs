using UnityEngine;

public class PolicyBtnScript : MonoBehaviour {

	/// <summary>
	/// The privacy policy page, set in the scene.
	/// </summary>
	public string PolicyURL;

	/// <summary>
	/// Public and parameterless so that a UI Button's OnClick can bind to it.
	/// </summary>
	public void BtnClicked () {
		Application.OpenURL(PolicyURL);
	}
}
