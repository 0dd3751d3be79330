/*
 * When destroyed, an object can broadcast its name through its parent's or its root's hierarchy.
 * Receivers with ReceiveDestroyedMessage stop their particle emission when the name matches
 * SiblingThatNeedsToDie, or when that field is empty. The broadcast options allow objects that
 * have no receiver.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Utilities/Sibling Emission Handler")]

public class SiblingEmissionHandler : MonoBehaviour
{
    public bool SendDestroyedMessage;

    public bool SendMessageToRoot;

    public bool ReceiveDestroyedMessage;

    public string SiblingThatNeedsToDie;

    void OnDestroy()
    {
        if (SendDestroyedMessage)
        {
            if (SendMessageToRoot)
            {
                transform.root.BroadcastMessage("OnSiblingDestroyed", this.gameObject.name, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // Without SendMessageToRoot, the object needs a parent transform.
                transform.parent.BroadcastMessage("OnSiblingDestroyed", this.gameObject.name, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnSiblingDestroyed(string SiblingName)
    {
        if (ReceiveDestroyedMessage)
        {
            if (SiblingThatNeedsToDie == string.Empty || SiblingThatNeedsToDie == SiblingName)
            {
                // Emitters and particle systems are both handled, and an object carrying both
                // stops both.
                if (particleEmitter != null) //Is it a particle emmiter?
                {
                    particleEmitter.emit = false;
                }
                if (particleSystem != null) //Is it a particle particleSystem 
                {
                    particleSystem.Stop();
                }
            }
        }
    }
}
