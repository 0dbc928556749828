// Stand-in for the phone's Android.Content and Android.Content.PM: contexts, intents and the
// activity attribute's enums. An intent made by a stand-in service carries the screen it opens.
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;

namespace Android.Content
{
    public class Context
    {
        /// <summary>
        /// Only "vibrator" yields a service in this stub; Android also returns others, such as the
        /// audio service.
        /// </summary>
        public object GetSystemService(string name) => name == "vibrator" ? new Vibrator() : null;

        /// <summary>
        /// Any id other than the platform OK string comes back as its own number as text, not the
        /// resource string Android would look up.
        /// </summary>
        public string GetString(int resId) => resId == Android.Resource.String.Ok ? "OK" : resId.ToString();
    }

    public interface IDialogInterfaceOnClickListener
    {
        void OnClick(Dialog dialog, int which);
    }

    public class IntentSender
    {
        public class SendIntentException : Exception
        {
            public void PrintStackTrace() => Console.Error.WriteLine(this);
        }
    }

    public class Intent
    {
        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(Context packageContext, Type type) { Component = type; }

        public string Action { get; private set; }
        public Type Component { get; }
        public Bundle Extras { get; } = new Bundle();

        /// <summary>The screen a stand-in service opens for this intent: it asks the user and answers.</summary>
        internal Func<(Result, Intent)> Screen { get; set; }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutStringArrayListExtra(string name, IList<string> value) => Put(name, value);

        public IList<string> GetStringArrayListExtra(string name) => Extras.Get(name) as IList<string>;

        public int GetIntExtra(string name, int defaultValue) => Extras.Get(name) is int value ? value : defaultValue;

        private Intent Put(string name, object value)
        {
            Extras.Put(name, value);
            return this;
        }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, SensorLandscape = 6 }

    [Flags]
    public enum ConfigChanges { Keyboard = 16, KeyboardHidden = 32, Orientation = 128, ScreenSize = 1024 }
}
