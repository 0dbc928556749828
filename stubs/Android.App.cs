// Stand-in for the phone's Android.App (activities, the application context, dialogs): there is no
// phone here, so the console is its screen. Each line printed starts with a tag; each screen that
// asks the user reads one line from standard input, and end of input is the back button.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    /// <summary>The phone's screen: prints tagged lines and reads the user's answers.</summary>
    internal static class PhoneScreen
    {
        public static void Say(string tag, string text) => Console.WriteLine("[" + tag + "] " + text);

        public static string Ask(string tag, string question)
        {
            Say(tag, question);
            return Console.ReadLine();
        }
    }

    public static class Application
    {
        public static Context Context { get; } = new Context();
    }

    public class Activity : Context
    {
        public Window Window { get; } = new Window();
        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        /// <summary>The launcher's part: creates the activity, and stops it once OnCreate returns.</summary>
        internal void Launch()
        {
            OnCreate(null);
            OnStop();
        }

        /// <summary>Shows the view, so the activity is started and resumed.</summary>
        public virtual void SetContentView(View view)
        {
            PhoneScreen.Say("activity", GetType().Name + " started");
            OnStart();
            OnResume();
        }

        public void StartActivity(Intent intent)
        {
            if (intent.Component == null)
            {
                PhoneScreen.Say("activity", "no screen for " + intent.Action);
                return;
            }
            Activity activity = (Activity)Activator.CreateInstance(intent.Component, true);
            PhoneScreen.Say("activity", activity.GetType().Name + " started");
            activity.OnCreate(null);
            activity.OnStart();
            activity.OnResume();
        }

        /// <summary>Opens the screen that the intent names and hands its answer to OnActivityResult.</summary>
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            if (intent.Screen != null)
            {
                ShowScreenForResult(requestCode, intent.Screen);
            }
            else if (intent.Action == Android.Speech.RecognizerIntent.ActionRecognizeSpeech)
            {
                ShowScreenForResult(requestCode, () =>
                {
                    string phrase = PhoneScreen.Ask("speech", intent.Extras.Get(Android.Speech.RecognizerIntent.ExtraPrompt) + ": say a phrase");
                    Intent data = new Intent().PutStringArrayListExtra(Android.Speech.RecognizerIntent.ExtraResults,
                        string.IsNullOrEmpty(phrase) ? new List<string>() : new List<string> { phrase });
                    return (phrase == null ? Result.Canceled : Result.Ok, data);
                });
            }
            else
            {
                StartActivity(intent);
            }
        }

        /// <summary>
        /// A screen over this activity: the activity is paused while it shows, gets its answer, and
        /// is resumed.
        /// </summary>
        internal void ShowScreenForResult(int requestCode, Func<(Result, Intent)> screen)
        {
            OnPause();
            (Result result, Intent data) = screen();
            OnActivityResult(requestCode, result, data);
            OnResume();
        }

        public void FinishActivity(int requestCode) => PhoneScreen.Say("activity", "screen " + requestCode + " closed");

        public void Finish()
        {
            IsFinishing = true;
            PhoneScreen.Say("activity", GetType().Name + " finished");
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class Dialog
    {
        public event EventHandler CancelEvent;

        public virtual void Show() { }

        /// <summary>Closes the dialog as the back button does, telling its cancel listeners.</summary>
        public void Cancel() => CancelEvent?.Invoke(this, EventArgs.Empty);
    }

    public class AlertDialog : Dialog
    {
        private string m_Title = "";
        private string m_Message = "";
        private readonly Dictionary<int, (string Label, EventHandler<DialogClickEventArgs> Click)> m_Buttons =
            new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

        public void SetTitle(string title) => m_Title = title;
        public void SetMessage(string message) => m_Message = message;
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => m_Buttons[-1] = (text, handler);
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => m_Buttons[-2] = (text, handler);

        /// <summary>Prints the dialog and presses the button whose label the user types; anything else cancels it.</summary>
        public override void Show()
        {
            PhoneScreen.Say("dialog", m_Title + ": " + m_Message.Replace("\r\n", " / "));
            List<string> labels = new List<string>();
            foreach (var button in m_Buttons.Values) labels.Add(button.Label);
            string answer = PhoneScreen.Ask("dialog", "buttons: " + string.Join(" | ", labels));
            foreach (var button in m_Buttons)
            {
                if (string.Equals(answer?.Trim(), button.Value.Label, StringComparison.OrdinalIgnoreCase))
                {
                    button.Value.Click?.Invoke(this, new DialogClickEventArgs(button.Key));
                    return;
                }
            }
            PhoneScreen.Say("dialog", "dismissed");
            Cancel();
        }

        public class Builder
        {
            private readonly Context m_Context;
            private readonly AlertDialog m_Dialog = new AlertDialog();

            public Builder(Context context) { m_Context = context; }

            public Builder SetMessage(string message)
            {
                m_Dialog.SetMessage(message);
                return this;
            }

            public Builder SetNeutralButton(int textId, IDialogInterfaceOnClickListener listener)
            {
                m_Dialog.m_Buttons[-3] = (m_Context.GetString(textId), (sender, args) => listener?.OnClick(m_Dialog, args.Which));
                return this;
            }

            public AlertDialog Create() => m_Dialog;
        }
    }
}
