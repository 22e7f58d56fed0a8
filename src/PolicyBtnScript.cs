using UnityEngine;

public class PolicyBtnScript : MonoBehaviour {

	/// <summary>
	/// Public and parameterless so that a UI Button's OnClick can bind to it.
	/// </summary>
	public void BtnClicked () {
	}
}
