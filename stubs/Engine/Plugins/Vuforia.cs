// Stand-in for Vuforia, the AR camera and tracker: card targets whose tracking status the host
// changes, the device camera with its direction and focus mode, and the video background events.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public interface IVideoBackgroundEventHandler
	{
		void OnVideoBackgroundConfigChanged();
	}

	/// <summary>A card target. The host calls SetStatus when the camera sees or loses the card.</summary>
	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { UNKNOWN, UNDEFINED, NOT_FOUND, NO_POSE, LIMITED, DETECTED, TRACKED, EXTENDED_TRACKED }

		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
		public string TrackableName => name;
		public Status CurrentStatus { get; private set; } = Status.NO_POSE;

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

		/// <summary>Host hook: changes the status and tells every registered handler.</summary>
		public void SetStatus(Status status)
		{
			Status previous = CurrentStatus;
			CurrentStatus = status;
			foreach (ITrackableEventHandler h in handlers.ToArray())
			{
				try
				{
					h.OnTrackableStateChanged(previous, status);
				}
				catch (Exception e)
				{
					EngineHost.Report(e);
				}
			}
		}
	}

	public class VuforiaBehaviour : MonoBehaviour
	{
		readonly List<IVideoBackgroundEventHandler> videoHandlers = new List<IVideoBackgroundEventHandler>();
		public static VuforiaBehaviour Instance { get; internal set; }

		void Awake() => Instance = this;

		IEnumerator Start()
		{
			yield return null;
			CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_DEFAULT);
			CameraDevice.Instance.Start();
		}

		public void RegisterVideoBgEventHandler(IVideoBackgroundEventHandler handler) => videoHandlers.Add(handler);

		internal void VideoBackgroundChanged()
		{
			foreach (IVideoBackgroundEventHandler h in videoHandlers.ToArray()) h.OnVideoBackgroundConfigChanged();
		}
	}

	public class CameraDevice
	{
		public enum CameraDirection { CAMERA_DEFAULT, CAMERA_BACK, CAMERA_FRONT }
		public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO, FOCUS_MODE_INFINITY, FOCUS_MODE_MACRO }

		public static CameraDevice Instance { get; internal set; } = new CameraDevice();
		CameraDirection direction = CameraDirection.CAMERA_DEFAULT;
		bool initialized;
		public int FocusModeCalls { get; private set; }

		public bool Init(CameraDirection cameraDirection)
		{
			direction = cameraDirection;
			initialized = true;
			return true;
		}

		public bool Deinit()
		{
			initialized = false;
			return true;
		}

		/// <summary>
		/// Starts the camera: the phone is held upright, so the video background's projection is the
		/// camera's turned a quarter about the view axis (in float arithmetic, leaving tiny entries),
		/// and the video background handlers hear of the change.
		/// </summary>
		public bool Start()
		{
			if (!initialized) return false;
			Debug.Log("[vuforia] camera started: " + direction);
			VuforiaBehaviour vb = VuforiaBehaviour.Instance;
			if (vb == null) return true;
			float c = MathF.Cos(MathF.PI / 2), s = MathF.Sin(MathF.PI / 2);
			foreach (Camera cam in vb.GetComponentsInChildren<Camera>())
			{
				Matrix4x4 p = Matrix4x4.Perspective(cam.fieldOfView, cam.aspect, cam.nearClipPlane, cam.farClipPlane), r = p.Copy();
				for (int col = 0; col < 4; col++)
				{
					r[0, col] = c * p[0, col] - s * p[1, col];
					r[1, col] = s * p[0, col] + c * p[1, col];
				}
				cam.projectionMatrix = r;
			}
			vb.VideoBackgroundChanged();
			return true;
		}

		public bool Stop()
		{
			Debug.Log("[vuforia] camera stopped");
			return true;
		}

		public CameraDirection GetCameraDirection() => direction;

		public bool SetFocusMode(FocusMode mode)
		{
			FocusModeCalls++;
			return true;
		}
	}

	public static class VuforiaRuntimeUtilities
	{
		public static bool IsVuforiaEnabled() => true;
	}

	public abstract class Tracker
	{
		public bool IsActive { get; private set; } = true;
		public void Stop() => IsActive = false;
	}

	public class MarkerTracker : Tracker { }
	public class TextTracker : Tracker { }
	public class ObjectTracker : Tracker { }

	public class TrackerManager
	{
		readonly Dictionary<System.Type, Tracker> trackers = new Dictionary<System.Type, Tracker>();
		public static TrackerManager Instance { get; } = new TrackerManager();

		public T GetTracker<T>() where T : Tracker, new()
		{
			if (!trackers.TryGetValue(typeof(T), out Tracker t)) trackers[typeof(T)] = t = new T();
			return (T)t;
		}
	}
}
