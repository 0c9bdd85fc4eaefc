/*
 * When an object both named and tagged Player enters, shows the speech UI for storyID with the
 * parent Ground's key.
 */
using UnityEngine;

public class StoryControl : MonoBehaviour
{
    public int storyID;
    void OnTriggerEnter(Collider collider)
    {
        if (collider.name == "Player" && collider.CompareTag("Player"))
        {
            string key = transform.GetComponentInParent<Ground>().key;
            // An empty key is passed as null.
            UISpeak.Show(storyID, null, string.IsNullOrEmpty(key) ? null : key);
        }
    }
}
