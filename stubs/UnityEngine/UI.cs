// Stand-in for Unity's UI and drawing components (UnityEngine.UI's Text, Image and Button,
// UnityEvent, SpriteRenderer, ParticleSystem, AudioSource) and for Social.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        /// <summary>Calls the listeners that were there when the click came, duplicates included.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    /// <summary>Prints the name of each clip it plays.</summary>
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only logs the clip's name, whereas Unity plays the sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { Debug.Log("[sound] " + clip.name); }
    }

    /// <summary>Forwards to Social.Active, the platform that a plug-in activates.</summary>
    public static class Social
    {
        /// <summary>
        /// Stays null until something sets it, unlike Unity, which supplies a default platform, so
        /// every forwarding member below throws NullReferenceException until then.
        /// </summary>
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, System.Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievementID, double progress, System.Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(System.Action<bool> callback);
        bool authenticated { get; }
        string userName { get; }
        Texture2D image { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, System.Action<bool> callback);
        void ReportProgress(string achievementID, double progress, System.Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}
