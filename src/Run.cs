/*
 * Defines an animator state behaviour with only an empty constructor and no callbacks.
 */
using UnityEngine;

public class Run : StateMachineBehaviour
{

    public Run()
    {

    }
}
