/*
 * Shows str in lblTxt, then destroys the tooltip after time seconds.
 */
using UnityEngine;
public class panelTooltip : MonoBehaviour
{
	public N_SysFontText	lblTxt;

	public void SetText(string str, float time ) {
		lblTxt.Text = str;
		
		Destroy(gameObject, time);
	}
}
