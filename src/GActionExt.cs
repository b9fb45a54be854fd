using UnityEngine;

/// <summary>GameObject.RunAction / StopAllActions: starting and stopping GActions on an object.</summary>
public static class GActionExt
{
    public static void RunAction(this GameObject go, GAction action)
    {
        GAction.Run(go, action);
    }

    public static void StopAllActions(this GameObject go)
    {
        GAction.StopAll(go);
    }
}
