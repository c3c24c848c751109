/*
 * Shows a single modal message box built from the "DisplayBox" prefab under the scene's "Canvas",
 * and passes the player's answer through the static dialogResult field. A caller opens the box
 * with ShowYesNoDisplayBox or ShowOkDisplayBox, then polls dialogResult until it is above zero,
 * and finally calls destroyDialog, which removes the box and sets the result back to 0 so the next
 * dialog starts unanswered.
 */
using UnityEngine;
using UnityEngine.UI;


public class DisplayBox : MonoBehaviour
{

    /// <summary>
    /// Holds the most recently created box; destroyDialog and PressedOK destroy whatever this
    /// refers to.
    /// </summary>
    public static GameObject DisplayBoxObj = null;

    /// <summary>
    /// 0 means no answer yet, 1 is set by setTrue and 2 by setFalse.
    /// </summary>
    public static int dialogResult;


    public  static void ShowYesNoDisplayBox(string title)
    {

        // Unity appends "(Clone)" to instantiated objects, so if a box is already open this call
        // does nothing and the existing box keeps its title.
        if(GameObject.Find("DisplayBox(Clone)") == null)
        {


        DisplayBoxObj =  (GameObject)Instantiate(Resources.Load("DisplayBox"));


        // Parenting keeps the world transform, so the local position and scale are reset next to
        // centre the box on the canvas at unit size.
        DisplayBoxObj.transform.SetParent(GameObject.Find("Canvas").transform);


        DisplayBoxObj.transform.localPosition = new Vector3(0,0,0);
        DisplayBoxObj.transform.localScale = new Vector3(1,1,1);

                
        DisplayBoxObj.transform.Find("title").gameObject.GetComponent<Text>().text = title;
        // Hides the "Ok" child so that only the yes and no buttons remain.
        DisplayBoxObj.transform.Find("Ok").gameObject.SetActive(false);
        }

    }

    public static void ShowOkDisplayBox(string title)
    {

        if(GameObject.Find("DisplayBox(Clone)") == null)
        {


        DisplayBoxObj =  (GameObject)Instantiate(Resources.Load("DisplayBox"));


        DisplayBoxObj.transform.SetParent(GameObject.Find("Canvas").transform);


        DisplayBoxObj.transform.localPosition = new Vector3(0,0,0);
        DisplayBoxObj.transform.localScale = new Vector3(1,1,1);
                
        DisplayBoxObj.transform.Find("title").gameObject.GetComponent<Text>().text = title;
        // Hides both answer buttons so that only "Ok" remains.
        DisplayBoxObj.transform.Find("Yes").gameObject.SetActive(false);
        DisplayBoxObj.transform.Find("No").gameObject.SetActive(false);
        }
    }


        /// <summary>
        /// Instance method, so it is reached through a DisplayBox component and not through the
        /// static API.
        /// </summary>
        public void setTrue()
    {

        dialogResult = 1;

    }

    public void setFalse()
    {

        dialogResult = 2;

    }

    public void PressedOK()
    {
        // Unlike destroyDialog, this leaves dialogResult unchanged.
        Destroy(DisplayBoxObj.gameObject);

    }

    public static void destroyDialog()
    {
        Destroy(DisplayBoxObj.gameObject);
        dialogResult = 0;
    }

}
