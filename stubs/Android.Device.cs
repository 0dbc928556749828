// Stand-in for the rest of the phone that the game calls: Android.OS, Android.Util, Android.Views,
// Android.Widget, Android.Speech, Android.Runtime, Android.Resource and Java.Util. Toasts, speech,
// vibration and the log print tagged lines on the console.
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Android.OS
{
    public class Bundle
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

        internal void Put(string key, object value) => m_Values[key] = value;
        internal object Get(string key) => m_Values.TryGetValue(key, out object value) ? value : null;

        public object GetParcelable(string key) => Get(key);
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The stand-in phone runs API level 23.</summary>
            public static int SdkInt => 23;
        }
    }

    public class Vibrator
    {
        public void Vibrate(long milliseconds) => PhoneScreen.Say("vibrate", milliseconds + " ms");
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static void Info(string tag, string message) => PhoneScreen.Say("log", "I/" + tag + ": " + message);
        public static void Error(string tag, string message) => PhoneScreen.Say("log", "E/" + tag + ": " + message);
    }
}

namespace Android.Views
{
    [System.Flags]
    public enum SystemUiFlags
    {
        HideNavigation = 2, Fullscreen = 4, LayoutStable = 256, LayoutHideNavigation = 512,
        LayoutFullscreen = 1024, ImmersiveSticky = 4096
    }

    public enum StatusBarVisibility { Visible = 0, Hidden = 1 }

    [System.Flags]
    public enum WindowManagerFlags { KeepScreenOn = 128 }

    public class View
    {
        public bool KeepScreenOn { get; set; }
        public StatusBarVisibility SystemUiVisibility { get; set; }
    }

    public class Window
    {
        public View DecorView { get; } = new View();
        public WindowManagerFlags Flags { get; private set; }

        /// <summary>
        /// The flags are only recorded in this stub; on Android, KeepScreenOn keeps the display
        /// from sleeping.
        /// </summary>
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast
    {
        private readonly string m_Text;

        private Toast(string text) { m_Text = text; }

        /// <summary>
        /// The duration is ignored in this stub; Android shows the toast for a short or long time
        /// according to it.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => PhoneScreen.Say("toast", m_Text);
    }
}

namespace Android.Speech
{
    public static class RecognizerIntent
    {
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH";
        public const string ExtraLanguageModel = "android.speech.extra.LANGUAGE_MODEL";
        public const string LanguageModelFreeForm = "free_form";
        public const string ExtraPrompt = "android.speech.extra.PROMPT";
        public const string ExtraMaxResults = "android.speech.extra.MAX_RESULTS";
        public const string ExtraLanguage = "android.speech.extra.LANGUAGE";
        public const string ExtraResults = "android.speech.extra.RESULTS";
    }
}

namespace Android.Speech.Tts
{
    public enum OperationResult { Error = -1, Success = 0 }

    public enum QueueMode { Flush = 0, Add = 1 }

    /// <summary>Speaks by printing; the engine reports ready (OnInit) on its first use.</summary>
    public class TextToSpeech
    {
        public interface IOnInitListener
        {
            void OnInit(OperationResult status);
        }

        private IOnInitListener m_Listener;

        public TextToSpeech(Context context, IOnInitListener listener, string engine) { m_Listener = listener; }

        /// <summary>
        /// Language, pitch and rate are ignored in this stub, unlike Android, which applies them to
        /// later speech.
        /// </summary>
        public void SetLanguage(Java.Util.Locale locale) => Ready();

        public void SetPitch(float pitch) => Ready();
        public void SetSpeechRate(float rate) => Ready();

        public void Speak(string text, QueueMode queueMode, IDictionary<string, string> parameters)
        {
            Ready();
            PhoneScreen.Say("speech", text);
        }

        private void Ready()
        {
            IOnInitListener listener = m_Listener;
            m_Listener = null;
            listener?.OnInit(OperationResult.Success);
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android
{
    /// <summary>The platform's own resources.</summary>
    public static class Resource
    {
        public static class String
        {
            public const int Ok = 17039370;
        }
    }
}

namespace Java.Util
{
    public class Locale
    {
        private readonly string m_Name;

        private Locale(string name) { m_Name = name; }

        public static Locale English { get; } = new Locale("en");
        /// <summary>
        /// Default is always English in this stub, while on Android it is the device's current
        /// locale.
        /// </summary>
        public static Locale Default => English;

        public override string ToString() => m_Name;
    }
}
