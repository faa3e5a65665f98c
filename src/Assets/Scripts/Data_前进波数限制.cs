/*
 * Each frame, makes the button clickable once the saved current wave is below 波数 and the saved
 * maximum wave reaches it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Data_前进波数限制 : MonoBehaviour
{
    
    public int 波数;
    public Button 按钮;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Missing keys read as current 1 and maximum 0, so with no saved data the button stays as
        // it was.
        if(PlayerPrefs.GetInt("无尽_当前波数", 1)< 波数 && PlayerPrefs.GetInt("无尽_最大波数") >= 波数)
        {
            按钮.interactable = true;
        }
    }
}
