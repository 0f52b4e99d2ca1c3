/*
 * Makes this panel track TransformToFollow's position each frame; the first instance to wake
 * becomes SINGLETON and later ones leave it unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class P2PanelFeedback : MonoBehaviour
{
    public static P2PanelFeedback SINGLETON;

    public Transform Self;

	public Image BlackSSprite;

	public Transform TransformToFollow;
	
	private List<RaycastResult> raycastResults = new List<RaycastResult>();
    void Awake() 
    {
        if(SINGLETON == null)
        {
            SINGLETON = this;
        }

        if(Self == null)
        {
            Self = transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // With no target assigned the panel stays where it is.
        if (TransformToFollow != null)
        {
            Self.position = TransformToFollow.position;
        }
    }
}
