/*
 * Maps keys to animations on one EaseUI component, checked each frame: Q/W move in and out, A/S
 * rotate in and out, Z/X scale in and out. Within each pair the else-if means the first key wins
 * when both go down on the same frame.
 */
using UnityEngine;
using UnityEngine.UI;
using EaseTools;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class UIManager : MonoBehaviour {

	public EaseUI easeUIComponent;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            easeUIComponent.MoveIn();
        }
        else if (Input.GetKeyDown(KeyCode.W))
        {
            easeUIComponent.MoveOut();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            easeUIComponent.RotateIn();
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            easeUIComponent.RotateOut();
        }
        if (Input.GetKeyDown(KeyCode.Z))
        {
            easeUIComponent.ScaleIn();
        }
        else if (Input.GetKeyDown(KeyCode.X))
        {
            easeUIComponent.ScaleOut();
        }
    }

}
