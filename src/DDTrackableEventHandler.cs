/*
 * Shows or hides everything under an AR image target as the tracker finds or loses it. Start
 * registers this component with the TrackableBehaviour on the same object. The tracker then calls
 * OnTrackableStateChanged, which reduces each status to a found or a lost call. Found enables
 * every Renderer and Collider below the object and lost disables them. Subclasses override both
 * methods to add game logic and may call these base versions.
 */
using UnityEngine;
using Vuforia;

public class DDTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES

    private TrackableBehaviour mTrackableBehaviour;

    #endregion // PRIVATE_MEMBER_VARIABLES



    #region UNTIY_MONOBEHAVIOUR_METHODS

    public virtual void Start()
    {
        // If no TrackableBehaviour sits on this object, the handler is never registered and no
        // state callbacks arrive, but the focus mode below is still set.
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);////自动聚焦功能
    }

    #endregion // UNTIY_MONOBEHAVIOUR_METHODS



    #region PUBLIC_METHODS


    /// <summary>
    /// 跟踪状态改变
    /// </summary>
    /// <param name="previousStatus"></param>
    /// <param name="newStatus"></param>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // Any status other than these three counts as lost, including a drop from extended
        // tracking.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }

    #endregion // PUBLIC_METHODS



    #region PRIVATE_METHODS


    public virtual void OnTrackingFound()
    {
        // Passing true includes inactive children, and the object's own components are returned
        // too, so the toggling reaches the whole hierarchy.
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        // Enable rendering:
        foreach (Renderer component in rendererComponents)
        {
            component.enabled = true;
        }
        // Enable colliders:
        foreach (Collider component in colliderComponents)
        {
            component.enabled = true;
        }






        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
       
    }


    public virtual void OnTrackingLost()
    {
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            // Disable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = false;
            }
            // Disable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = false;
            }


            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");

       
        
    }
    #endregion // PRIVATE_METHODS
}
