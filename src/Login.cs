/*
 * At start, hides the first entry of goButton and shows the second; both developer-mode branches
 * set these same two states.
 */
using UnityEngine;
   
public class Login : MonoBehaviour {

    public GameObject[] goButton;

    void Start()
    {
        if (GlobalDefine._My_Developer == MY_DEVELOPER.REAL || GlobalDefine._My_Developer == MY_DEVELOPER.MARKET)
        {
            goButton[0].SetActive(false);
            goButton[1].SetActive(true);
        }
        else
        {
            goButton[0].SetActive(false);
            goButton[1].SetActive(true);
        }
    }
}
