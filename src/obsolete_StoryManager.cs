/*
 * Component exposing NextAction with an increment flag that defaults to true.
 */
using UnityEngine;

public class obsolete_StoryManager : MonoBehaviour
{
    public void NextAction(bool increment = true)
    {
    }
}
