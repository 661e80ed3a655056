/*
 * Turns this GameObject into a long-press trigger: holding it for more than five seconds opens the
 * shop through menu.OnShop() and hides the button, while releasing earlier resets the timer.
 */
using UnityEngine;

public class RestoreBtn : MonoBehaviour {
    float pressTime;
    bool isPressing;
    public MenuManager menu;
	public void OnPress(bool isDown) {
        if(isDown)
        {
            pressTime = 0;
            isPressing = true;
        }
        else
        {
            pressTime = 0;
            isPressing = false;
        }
    }
    void Update()
    {
        if(isPressing)
        {
            pressTime += Time.deltaTime;
            if(pressTime > 5f)
            {
                pressTime = 0;
                isPressing = false;
                menu.OnShop();
                NGUITools.SetActive(gameObject, false);
            }
        }
    }
}
