// Stand-in for the Vuforia AR plug-in: the trackable behaviours that src/Vuforia extends, the handlers
// that hear a marker's status, and the camera's focus mode. The player's `marker` command is the tracker.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public abstract class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        public string TrackableName = "";
        public Status CurrentStatus { get; private set; } = Status.NOT_FOUND;

        /// <summary>The handler hears the current status at once and every report after.</summary>
        public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            handlers.Add(handler);
            handler.OnTrackableStateChanged(CurrentStatus, CurrentStatus);
        }

        /// <summary>The tracker's report: a detection is reported every time, a loss only when the marker was in view.</summary>
        public void OnTrackerUpdate(Status newStatus)
        {
            Status previous = CurrentStatus;
            if (newStatus == Status.NOT_FOUND && previous == Status.NOT_FOUND) return;
            CurrentStatus = newStatus;
            foreach (ITrackableEventHandler h in handlers.ToArray()) h.OnTrackableStateChanged(previous, newStatus);
        }
    }

    public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour { }
    public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour { }
    public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }
    public abstract class HideExcessAreaAbstractBehaviour : MonoBehaviour { }
    public abstract class CloudRecoAbstractBehaviour : MonoBehaviour { }

    public class CameraDevice
    {
        public enum FocusMode { FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO }

        public static CameraDevice Instance { get; } = new CameraDevice();

        public bool SetFocusMode(FocusMode mode)
        {
            EngineHost.Print("[focus] " + mode);
            return true;
        }
    }
}
