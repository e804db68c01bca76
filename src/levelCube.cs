/*
 * Level cube: when an object with elementHp enters its trigger, the cube adds that object's maxHp
 * to GM's PlayerController.levelXpNeed and sets its needShow so HideThis keeps it active. One
 * second later the cube deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class levelCube : MonoBehaviour
{
    public GameObject GM;
    // Use this for initialization

    void Awake()
    {

        gameObject.SetActive(true);
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.GetComponent<elementHp>() != null)
        {
            GM.GetComponent<PlayerController>().levelXpNeed += col.gameObject.GetComponent<elementHp>().maxHp;
            col.gameObject.GetComponent<elementHp>().needShow = true; // не спавнить UI
            // Every qualifying entry before the cube goes inactive adds its maxHp and starts
            // another one-second timer.
            StartCoroutine(DieCube());

        }
    }
    IEnumerator DieCube()
    {
        yield return new WaitForSeconds(1);
        gameObject.SetActive(false);

    }
}
