/*
 * Debug toggle: pressing P swaps this object's tag between Player and Untagged. While it is
 * untagged, the hazards here that test for the Player tag ignore it.
 */
using UnityEngine;

public class Immortality : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            if (this.gameObject.tag == "Player"){
                Debug.Log("Бессмертие Включено");
                this.gameObject.tag = "Untagged";
                
            }
            else{
                Debug.Log("Бессмертие Выключено");
                this.gameObject.tag = "Player";
            }
        }
    }
}
