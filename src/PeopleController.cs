/*
 * Starts a coroutine that gathers every Node-tagged object whose parent is named PEOPLES into
 * NodeArray. It then spawns peoplesMax NPCs one by one, 0.25 s apart. Each NPC is a peopleMan copy
 * at a random node, carrying a random model from peoples under its child named point. The NPC's
 * ManAI gets the node, the model's Animation and, for hippie and emo models, a typeName. With
 * peoplesMax 20, the last spawns 4.75 s after the first.
 */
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

    IEnumerator MakePeople()
    {
        // Every tagged node must have a parent, since its name is read for each one.
        GameObject[] nodes = GameObject.FindGameObjectsWithTag("Node");

        int count = 0;
        foreach (GameObject node in nodes)
        {
            if (node.transform.parent.name == "PEOPLES")
            {
                count++;
            }
        }

        // The first pass counts the matches so the array can be sized exactly before the second
        // pass fills it.
        NodeArray = new GameObject[count];

        count = 0;
        foreach (GameObject node in nodes)
        {
            if (node.transform.parent.name == "PEOPLES")
            {
                NodeArray[count] = node;
                count++;
            }
        }

        

        int modelCount = peoples.Length;

        for (int i = 0; i < peoplesMax; i++)
        {
            // At least one PEOPLES node is needed, or the random index falls outside an empty
            // array.
            GameObject spawnNode = NodeArray[Random.Range(0, NodeArray.Length)];

            GameObject man = (GameObject)Instantiate(peopleMan, spawnNode.transform.position, Quaternion.Euler(Vector3.zero));
            GameObject model = (GameObject)Instantiate(peoples[Random.Range(0,modelCount)], man.transform.FindChild("point").position, Quaternion.Euler(Vector3.zero));
            man.GetComponent<ManAI>().curNode = spawnNode;
            model.transform.parent = man.transform.FindChild("point");
            // ManAI plays its animations through this, so the model must carry an Animation
            // component.
            man.GetComponent<ManAI>().anim = model.GetComponent<Animation>();

            // Instantiate appends "(Clone)" to copy names, so matching uses the prefab name plus
            // that suffix. Models matching neither list keep the typeName set on the peopleMan
            // prefab.
            if (model.name == "SimpleCitizens_Hippie_Black(Clone)" || model.name == "SimpleCitizens_Hippie_Brown(Clone)" || model.name == "SimpleCitizens_Hippie_White(Clone)")
            {
                man.GetComponent<ManAI>().typeName = "hippie";
            }
            if (model.name == "SimpleCitizens_Emo_Black(Clone)" || model.name == "SimpleCitizens_Emo_Brown(Clone)" || model.name == "SimpleCitizens_Emo_White(Clone)")
            {
                man.GetComponent<ManAI>().typeName = "emo";
            }
            
            

            yield return new WaitForSeconds(0.25f);
        }

    }
}
