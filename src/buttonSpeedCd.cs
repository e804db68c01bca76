using UnityEngine;
using UnityEngine.UI;

public class buttonSpeedCd : MonoBehaviour
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {


    }

    public void OnSpeed()
    {
    }


}
