/*
 * When this object's collider is clicked, plays the video through the VideoEditPanel found by
 * name. This happens only if the panel's object trigger is on and its object ID text equals
 * object_id.
 */
using UnityEngine;

public class RelationObject : MonoBehaviour
{
    private VideoEditPanel videoEditPanel;
    public string object_id;
    private void Awake()
    {
        videoEditPanel = GameObject.Find("VideoEditPanel").GetComponent<VideoEditPanel>();
    }
    private void OnMouseDown()
    {
        if (videoEditPanel.trigger_toObject.isOn && object_id == videoEditPanel.input_objectID.text)
        {
            videoEditPanel.toggle_play.isOn = true;
            videoEditPanel.Video_Play();
        }
    }
}
