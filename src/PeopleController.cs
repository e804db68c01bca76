using UnityEngine;
using System.Collections;

public class PeopleController : MonoBehaviour {

    public GameObject peopleMan;

    public GameObject[] peoples;

    public int peoplesMax;

    public Transform player;

    public GameObject[] NodeArray;

    void Start()
    {
        StartCoroutine("MakePeople");
    }

    /// <summary>
    /// Every Node-tagged object needs a parent, because parent.name is read for each one. Nodes
    /// under "PEOPLES" are counted first so NodeArray is sized exactly, then filled in a second
    /// pass.
    /// </summary>
    IEnumerator MakePeople()
    {
        GameObject[] _go = GameObject.FindGameObjectsWithTag("Node");

        int _i = 0;
        foreach (GameObject _t in _go)
        {
            if (_t.transform.parent.name == "PEOPLES")
            {
                _i++;
            }
        }

        NodeArray = new GameObject[_i];

        _i = 0;
        foreach (GameObject _t in _go)
        {
            if (_t.transform.parent.name == "PEOPLES")
            {
                NodeArray[_i] = _t;
                _i++;
            }
        }

        

        int _max = peoples.Length;

        // One agent spawns every 0.25 s, so 40 agents take 10 s. At least one PEOPLES node must
        // exist, or the random index fails.
        for (int i = 0; i < peoplesMax; i++)
        {
            GameObject _p = NodeArray[Random.Range(0, NodeArray.Length)];

            GameObject _g = (GameObject)Instantiate(peopleMan, _p.transform.position, Quaternion.Euler(Vector3.zero));
            // A random model from peoples is parented under the "point" child, and its Animation
            // drives ManAI.
            GameObject _gChild = (GameObject)Instantiate(peoples[Random.Range(0,_max)], _g.transform.FindChild("point").position, Quaternion.Euler(Vector3.zero));
            _g.GetComponent<ManAI>().curNode = _p;
            _gChild.transform.parent = _g.transform.FindChild("point");
            _g.GetComponent<ManAI>().anim = _gChild.GetComponent<Animation>();

            // typeName comes from the clone name. Models not listed here keep the ManAI default.
            if (_gChild.name == "SimpleCitizens_Hippie_Black(Clone)" || _gChild.name == "SimpleCitizens_Hippie_Brown(Clone)" || _gChild.name == "SimpleCitizens_Hippie_White(Clone)")
            {
                _g.GetComponent<ManAI>().typeName = "hippie";
            }
            if (_gChild.name == "SimpleCitizens_Emo_Black(Clone)" || _gChild.name == "SimpleCitizens_Emo_Brown(Clone)" || _gChild.name == "SimpleCitizens_Emo_White(Clone)")
            {
                _g.GetComponent<ManAI>().typeName = "emo";
            }
            
            

            yield return new WaitForSeconds(0.25f);
        }

    }
}
