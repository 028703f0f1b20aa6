/*
 * A chip selector button. Selected widens its sphere collider from 46 to 55 and shows the effect
 * object, and NotSelected reverses both. The enable flag is stored and read back but is not
 * applied here.
 */
using UnityEngine;

public class BCChipButton : MonoBehaviour {

    public UISprite sprChip;
    public UISprite sprEffect;

    public UILabel price;

    public GameObject goEffect;

    private bool _isBtnEnable = true;

    public void Selected() {

        GetComponent<SphereCollider>().radius = 55;
        goEffect.SetActive(true);
    }

    public void NotSelected() {

        GetComponent<SphereCollider>().radius = 46;
        goEffect.SetActive(false);
    }

    public bool isBtnEnable()
    {
        return _isBtnEnable;
    }

    public void setBtnEnable(bool p_value)
    {
        _isBtnEnable = p_value;
    }
}
