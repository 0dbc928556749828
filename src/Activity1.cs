/*
 * Hosts the game on Android. OnCreate builds a Google Play Games client, creates the
 * StarTrekAndroidGame and shows its view, configures a text-to-speech engine, then runs the game
 * loop. The client connects in OnStart and disconnects in OnStop. A failed connection goes through
 * OnConnectionFailed and resolveConnectionFailure, and the sign-in screen reports back to
 * OnActivityResult. Voice starts a speech recognizer whose first match lands in m_textInput, and
 * OnActivityResult passes other results on to m_Multiplayer when one is set. adView loads a
 * full-screen ad and shows it once it has loaded.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Speech;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Android.Gms.Common.Apis;
using Android.Gms.Games;
using Android.Gms.Common;
using Android.Gms.Ads;
using InvadersAndroidGame.GameObjects.Systems;
using Android.Speech.Tts;
using Java.Util;
using Microsoft.Xna.Framework.Input.Touch;

namespace StarTrekGameAndroid
{
    /// <summary>
    /// The activity runs as a single instance in landscape only, and handles the listed
    /// configuration changes itself, so rotating the device or changing the keyboard does not
    /// recreate it or run OnCreate again under the running game.
    /// </summary>
    [Activity(Label = "Asteroid Field", MainLauncher = true, Icon = "@drawable/icon", Theme = "@style/Theme.Splash", AlwaysRetainTaskState = true
    ,LaunchMode = Android.Content.PM.LaunchMode.SingleInstance, ScreenOrientation = ScreenOrientation.SensorLandscape, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Activity1 : Microsoft.Xna.Framework.AndroidGameActivity,
     GoogleApiClient.IConnectionCallbacks,TextToSpeech.IOnInitListener,
        GoogleApiClient.IOnConnectionFailedListener
    {
        public static class NavigationBridge
        {
            public static System.Action<object> FinishedNavigating { get; set; }
        }
        /// <summary>
        /// Holds the last phrase recognized by Voice, and keeps its previous value when a result
        /// comes back with no matches.
        /// </summary>
        public string m_textInput = "";
        private readonly int NeedLang = 103;
        /// <summary>
        /// Nothing assigns this, so it keeps the default 0, and speech results come back under
        /// request code 0.
        /// </summary>
        private readonly int VOICE;
        public static GoogleApiClient googleapiclient;
        public static bool isConnected = false;
        private bool mResolvingConnectionFailure;
        private bool mAutoStartSignInflow;
        public static bool mSignInClicked;
        /// <summary>
        /// Request code that marks sign-in resolution results in OnActivityResult.
        /// </summary>
        private static int RC_SIGN_IN = 9001;
        public static TextToSpeech textToSpeech;
        /// <summary>
        /// Set true by any successful recognition result, even one with no matches; nothing in this
        /// class sets it back.
        /// </summary>
        public bool m_Result = false;
        // The Multiplayer activity that voice "one" started; results of the screens it opens from
        // here are handed on to it.
        internal Systems.Multiplayer m_Multiplayer;
        Java.Util.Locale lang;
        //this method sets up the google play client, starts the game and prepares text to speech
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Window.DecorView.KeepScreenOn = true;
            // Both flags start true so that the first connection failure starts the sign-in
            // resolution in OnConnectionFailed.
            mSignInClicked = true;
            mAutoStartSignInflow = true;
            mResolvingConnectionFailure = false;
            // Client for the Games API; OnStart connects it, so it must exist before the activity
            // starts.
            googleapiclient = new GoogleApiClient.Builder(this, this, this).AddApi(GamesClass.API).AddScope(GamesClass.ScopeGames).AddConnectionCallbacks(this).AddOnConnectionFailedListener(this).Build();
            StarTrekAndroidGame game = new StarTrekAndroidGame(this);
            // The game must be built first because the view shown here is taken from the game's
            // services.
            SetContentView((View)game.Services.GetService(typeof(View)));
            // Language, pitch and rate are set before the engine finishes starting; OnInit sets
            // the language again once the engine reports.
            textToSpeech = new TextToSpeech(this, this, "com.google.android.tts");
            lang = Locale.English;
            textToSpeech.SetLanguage(lang);
            textToSpeech.SetPitch(0.78f);
            textToSpeech.SetSpeechRate(1.4f);
            // Runs the game until it exits, so it comes last: the speech engine is ready for it.
            game.Run();
        }
        ///OnInit to set up language, at the this point we dont require anything more than english language
        void TextToSpeech.IOnInitListener.OnInit(OperationResult status)
        {
            // If the engine fails to start, the device default locale is tried; on success the
            // English locale chosen in OnCreate is applied.
            if (status == OperationResult.Error)
            {
                textToSpeech.SetLanguage(Locale.Default);
            }
            if (status == OperationResult.Success)
            {
                textToSpeech.SetLanguage(lang);
            }
        }
        //method for releasing adview 
        public void adView()
        {
            InterstitialAd FinalAd = Ads.ConstructFullPageAd(this,"YOUR_AD_UNIT_ID");
            Adlistener adlist = new Adlistener();
            // Showing waits for the loaded event, and the listener is attached before CustomBuild
            // starts loading, so the event cannot be missed.
            adlist.AdLoaded += () =>
            {
                if (FinalAd.IsLoaded)
                {
                    FinalAd.Show();
                }
            };
            FinalAd.AdListener = adlist;

            Ads.CustomBuild(FinalAd);
        }
        ///Method for Voice recognition.
        public void Voice()
        {
            ///With the inheritence of Activity for this class and Google play services
            ///deprecated or unknown values are inevitable: Irrelevant warning
            Intent intent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
            intent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
            intent.PutExtra(RecognizerIntent.ExtraPrompt, "MAIN COMPUTER");
            // Only one result is asked for, so OnActivityResult reads just the first match.
            intent.PutExtra(RecognizerIntent.ExtraMaxResults, 1);
            intent.PutExtra(RecognizerIntent.ExtraLanguage, "en-US");
            StartActivityForResult(intent, VOICE);
        }
        ///This method listens for the response of the voicerecognition. Additionally also for the sign in activity.
        protected override void OnActivityResult(int requestCode, Result resultVal, Intent data)
        {
            // A sign-in result clears both flags so a later failure can start a new resolution; on
            // success the client connects again.
            if (requestCode == RC_SIGN_IN)
            {
                mSignInClicked = false;
                mResolvingConnectionFailure = false;
                if (resultVal == Result.Ok)
                {
                    googleapiclient.Connect();
                }
                else
                {
                    Log.Error("Error", "Unable to sign in");
                }
            }
            if (requestCode == VOICE)
            {
                if (resultVal == Result.Ok)
                {
                    m_Result = true;
                    IList<string> matches = data.GetStringArrayListExtra(RecognizerIntent.ExtraResults);

                    if (matches.Count != 0)
                    {
                        m_textInput = matches[0];
                    }
                }
            }
            else if (requestCode != RC_SIGN_IN && m_Multiplayer != null)
            {
                // Reached only for request codes other than VOICE and RC_SIGN_IN, and only when a
                // multiplayer activity is set.
                m_Multiplayer.onActivityResult(requestCode, resultVal, data);
            }
            base.OnActivityResult(requestCode, resultVal, data);
        }
        protected override void OnResume()
        {
            base.OnResume();
            // API level 19 is the first with immersive sticky mode; the flags are applied on every
            // resume so the game returns to full screen with the system bars hidden.
            if ((int)Build.VERSION.SdkInt >= 19)
            {
                Window.DecorView.SystemUiVisibility = (StatusBarVisibility)(SystemUiFlags.ImmersiveSticky | SystemUiFlags.LayoutFullscreen | SystemUiFlags.LayoutHideNavigation | SystemUiFlags.LayoutStable | SystemUiFlags.Fullscreen | SystemUiFlags.HideNavigation);
            }
        }
        protected override void OnStart()
        {
            base.OnStart();
            // Paired with the disconnect in OnStop, so the client is connected only while the
            // activity is visible.
            googleapiclient.Connect();
        }
        protected override void OnStop()
        {
            base.OnStop();
            googleapiclient.Disconnect();
        }
        public void OnConnected(Bundle connectionHint)
        {
            Log.Info("NICE!", "Client connected.");
            isConnected = true;
        }
        public void OnConnectionSuspended(int i)
        {
            // A suspended connection is retried at once.
            googleapiclient.Connect();
        }
        public void OnConnectionFailed(ConnectionResult conResult)
        {
            // While a resolution is running, further failures are ignored until OnActivityResult
            // clears the flag.
            if (mResolvingConnectionFailure)
            {
                return;
            }
            // This marks a resolution as running. resolveConnectionFailure below is still called
            // for every failure that gets past the first check, whether or not a flag was set.
            if (mSignInClicked || mAutoStartSignInflow)
            {
                mAutoStartSignInflow = false;
                mSignInClicked = false;
                mResolvingConnectionFailure = true;
            }
            // A started resolution reports back to OnActivityResult under RC_SIGN_IN, which clears
            // the flag; when none starts, it is cleared here.
            if (!resolveConnectionFailure(this, googleapiclient, conResult, RC_SIGN_IN, "There was an issue with signin. Please try again later."))
            {
                mResolvingConnectionFailure = false;
            }
        }
        /// <summary>
        /// Returns true only when a resolution screen was started, and its result later arrives
        /// under requestCode. If starting it throws, the client reconnects and false is returned.
        /// Without a resolution, the Play services error dialog for the code is shown, or an alert
        /// with fallbackErrorMessage when there is none, and false is returned.
        /// </summary>
        public static bool resolveConnectionFailure(Activity activity, GoogleApiClient client, ConnectionResult result, int requestCode, string fallbackErrorMessage)
        {
            bool returnValue;
            if (result.HasResolution)
            {
                try
                {
                    result.StartResolutionForResult(activity, requestCode);
                    returnValue = true;
                }
                catch (IntentSender.SendIntentException e)
                {
                    e.PrintStackTrace();
                    client.Connect();
                    returnValue = false;
                }
            }
            else
            {
                Dialog dialog = GooglePlayServicesUtil.GetErrorDialog(result.ErrorCode, activity, requestCode);
                if (dialog != null)
                {
                    dialog.Show();
                }
                else
                {
                    showAlert(activity, fallbackErrorMessage);
                }
                return false;
            }
            return returnValue;
        }
        /// <summary>
        /// Shows the message with a single OK button that only closes the dialog.
        /// </summary>
        public static void showAlert(Activity activity, string message)
        {
            (new AlertDialog.Builder(activity)).SetMessage(message)
            .SetNeutralButton(Android.Resource.String.Ok, (IDialogInterfaceOnClickListener)null)
                .Create().Show();
        }
    }
}
