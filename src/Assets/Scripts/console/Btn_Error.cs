/*
 * Ends the application through Application.Quit whenever quiteGame is called.
 */
using UnityEngine;

public class Btn_Error : MonoBehaviour 
{
    public void quiteGame()
    {
        Application.Quit();
    }

}
