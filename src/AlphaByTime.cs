using UnityEngine;
using UnityEngine.UI;

public class AlphaByTime : MonoBehaviour
{
    Image myImage; //IMAGE
    private float myAlpha = 1;//ALFHA

    void Start()
    {
        myImage = GetComponent<Image>(); //IMAGE
    }

    void Update()
    {
        //DIM THE PICTURE OVER TIME
        myImage.color = new Color(0f, 0f, 0f, myAlpha);
        // Alpha drops by 0.2 per second, so the black overlay is destroyed after about five
        // seconds.
        myAlpha -= Time.deltaTime/5f;

        //DESTROY
        if (myAlpha <= 0f)
        {
            Destroy(gameObject);
        }
    }
}
