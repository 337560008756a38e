/*
 * Modal confirm-or-cancel box: show moves it last among its siblings, stores the callback and
 * message, scales the box to full size over one second with DOTween and shows the mask; hide
 * reverses both. Each button passes "confirm" or "cancel" to the stored callback, then hides.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class com_messagebox : MonoBehaviour {

    public static com_messagebox instance;
    public Action<String> callback;
    Button confirm;
    Button cancel;
    GameObject maskImage;
    GameObject messageBox;

    void Awake () {
        maskImage = transform.Find("RawImage").gameObject;
        messageBox = transform.Find("com_messagebox").gameObject;
        instance = gameObject.GetComponent<com_messagebox>();
        confirm = transform.Find("com_messagebox/confirm").GetComponent<Button>();
        confirm.onClick.AddListener(delegate ()
        {
            // With no callback stored, a click neither calls anything nor hides the box.
            if (callback != null)
            {
                callback("confirm");
                this.hide();
            }
        });
        cancel = transform.Find("com_messagebox/cancel").GetComponent<Button>();
        cancel.onClick.AddListener(delegate ()
        {
            if (callback != null)
            {
                callback("cancel");
                this.hide();
            }
        });


    }

    public void show(String content, Action<String> callback1)
    {
        transform.SetAsLastSibling();
        // A null callback1 keeps the earlier callback and message text, and the box is still
        // shown.
        if (callback1 != null)
        {
            callback = callback1;
            messageBox.transform.Find("Text").GetComponent<Text>().text = content;
        }
        messageBox.transform.DOScale(new Vector3(1,1,1),1);
        maskImage.gameObject.SetActive(true);
    }

    public void hide()
    {
        messageBox.transform.DOScale(new Vector3(0,0,0), 1);
        maskImage.gameObject.SetActive(false);
    }


    void Start () {
	
	}

    void Update()
    {
      
    }
}
