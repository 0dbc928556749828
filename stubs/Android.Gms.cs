// Stand-in for Google Play services (Android.Gms.*): sign-in, leaderboards, real-time rooms and the
// interstitial ad. No Google service exists here: the phone's player signs in by answering on the
// console, scores and rooms live in this process, and the ad is a blank page.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Games.MultiPlayer;
using Android.Gms.Games.MultiPlayer.RealTime;
using Android.OS;

namespace Android.Gms.Common
{
    public class ConnectionResult
    {
        public const int SignInRequired = 4;

        public ConnectionResult(int errorCode, bool hasResolution)
        {
            ErrorCode = errorCode;
            HasResolution = hasResolution;
        }

        public int ErrorCode { get; }
        public bool HasResolution { get; }

        /// <summary>The sign-in screen: "yes" signs the player in and answers Ok, anything else Canceled.</summary>
        public void StartResolutionForResult(Activity activity, int requestCode)
        {
            activity.ShowScreenForResult(requestCode, () =>
            {
                bool yes = string.Equals(PhoneScreen.Ask("play games", "sign in? (yes/no)")?.Trim(), "yes", StringComparison.OrdinalIgnoreCase);
                // Only yes signs in and nothing here signs out, so a later no leaves the player
                // signed in; Android shows its own sign-in screen rather than a prompt.
                Games.GamesClass.SignedIn |= yes;
                return (yes ? Result.Ok : Result.Canceled, null);
            });
        }
    }

    public static class GooglePlayServicesUtil
    {
        /// <summary>The stand-in has no error dialogs.</summary>
        public static Dialog GetErrorDialog(int errorCode, Activity activity, int requestCode) => null;
    }
}

namespace Android.Gms.Common.Apis
{
    public class Api { }

    public class Scope { }

    public class GoogleApiClient
    {
        public interface IConnectionCallbacks
        {
            void OnConnected(Bundle connectionHint);
        }

        public interface IOnConnectionFailedListener
        {
            void OnConnectionFailed(ConnectionResult result);
        }

        private readonly HashSet<IConnectionCallbacks> m_Callbacks = new HashSet<IConnectionCallbacks>();
        private readonly HashSet<IOnConnectionFailedListener> m_FailedListeners = new HashSet<IOnConnectionFailedListener>();

        public bool IsConnected { get; private set; }

        /// <summary>A signed-in player connects; otherwise the failure asks for sign-in, with a resolution.</summary>
        public void Connect()
        {
            // Connect finishes at once and calls the callbacks or failure listeners before it
            // returns, whereas Android connects in the background and calls them later.
            IsConnected = Games.GamesClass.SignedIn;
            if (IsConnected)
            {
                foreach (IConnectionCallbacks callbacks in m_Callbacks.ToList()) callbacks.OnConnected(null);
                return;
            }
            foreach (IOnConnectionFailedListener listener in m_FailedListeners.ToList())
            {
                listener.OnConnectionFailed(new ConnectionResult(ConnectionResult.SignInRequired, true));
            }
        }

        public void Disconnect() => IsConnected = false;

        public class Builder
        {
            private readonly GoogleApiClient m_Client = new GoogleApiClient();

            public Builder(Context context, IConnectionCallbacks callbacks, IOnConnectionFailedListener failedListener)
            {
                AddConnectionCallbacks(callbacks);
                AddOnConnectionFailedListener(failedListener);
            }

            /// <summary>
            /// The API and scope are ignored in this stub, so connecting depends only on SignedIn,
            /// where Android connects to the APIs added.
            /// </summary>
            public Builder AddApi(Api api) => this;
            public Builder AddScope(Scope scope) => this;

            public Builder AddConnectionCallbacks(IConnectionCallbacks callbacks)
            {
                m_Client.m_Callbacks.Add(callbacks);
                return this;
            }

            public Builder AddOnConnectionFailedListener(IOnConnectionFailedListener listener)
            {
                m_Client.m_FailedListeners.Add(listener);
                return this;
            }

            public GoogleApiClient Build() => m_Client;
        }
    }
}

namespace Android.Gms.Games
{
    public static class GamesStatusCodes
    {
        public const int StatusOk = 0;
    }

    public static class GamesActivityResultCodes
    {
        public const int ResultLeftRoom = 10005;
    }

    public static class GamesClass
    {
        public const string ExtraPlayerIds = "players";
        public static readonly Api API = new Api();
        public static readonly Scope ScopeGames = new Scope();
        public static readonly LeaderboardsApi Leaderboards = new LeaderboardsApi();
        public static readonly RealTimeMultiplayerApi RealTimeMultiplayer = new RealTimeMultiplayerApi();
        public static readonly InvitationsApi Invitations = new InvitationsApi();
        public static readonly PlayersApi Players = new PlayersApi();

        /// <summary>Whether the phone's player has signed in to Play Games.</summary>
        internal static bool SignedIn;
    }

    public class LeaderboardsApi
    {
        internal readonly Dictionary<string, long> BestScores = new Dictionary<string, long>();

        public void SubmitScore(GoogleApiClient client, string leaderboardId, long score)
        {
            // Keeps the higher score per board, starting from 0 for an unseen board, so a negative
            // score leaves 0; Android ranks by each board's own order, which can favour lower
            // scores.
            BestScores.TryGetValue(leaderboardId, out long best);
            BestScores[leaderboardId] = Math.Max(best, score);
            PhoneScreen.Say("play games", "score " + score + " submitted to " + leaderboardId);
        }

        /// <summary>The leaderboard screen shows the best score submitted and is closed with back.</summary>
        public Intent GetLeaderboardIntent(GoogleApiClient client, string leaderboardId, int timeSpan, int collection)
        {
            return new Intent
            {
                Screen = () =>
                {
                    BestScores.TryGetValue(leaderboardId, out long best);
                    PhoneScreen.Say("play games", "leaderboard " + leaderboardId + ": best score " + best);
                    return (Result.Canceled, null);
                }
            };
        }
    }

    public class InvitationsApi
    {
        public void RegisterInvitationListener(GoogleApiClient client, IOnInvitationReceivedListener listener) { }
    }

    public class PlayersApi
    {
        public const string CurrentPlayerId = "me";

        public string GetCurrentPlayerId(GoogleApiClient client) => CurrentPlayerId;
    }

    public class RealTimeMultiplayerApi
    {
        private int m_RoomCount;

        public Intent GetSelectOpponentsIntent(GoogleApiClient client, int minPlayers, int maxPlayers)
        {
            return new Intent
            {
                Screen = () =>
                {
                    string line = PhoneScreen.Ask("play games", "select " + minPlayers + " to " + maxPlayers + " opponents (player ids, separated by spaces)");
                    string[] ids = (line ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (ids.Length == 0) return (Result.Canceled, null);
                    return (Result.Ok, new Intent().PutStringArrayListExtra(GamesClass.ExtraPlayerIds, ids.ToList()));
                }
            };
        }

        /// <summary>Makes a room of this player (connected) and the invitees (not connected).</summary>
        public void Create(GoogleApiClient client, RoomConfig config)
        {
            // Room ids count up per process, room1 then room2; OnRoomCreated runs before Create
            // returns, unlike Android's later callback, and auto-match criteria are only printed.
            Room room = new Room("room" + ++m_RoomCount, config.Invitees);
            PhoneScreen.Say("play games", "room " + room.RoomId + " created: " + room.Describe() + config.DescribeAutoMatch());
            config.RoomUpdateListener.OnRoomCreated(GamesStatusCodes.StatusOk, room);
        }

        public void Join(GoogleApiClient client, RoomConfig config)
        {
            // The invitation id is only printed, so the joined room holds this player alone, not
            // the inviter as on Android.
            Room room = new Room("room" + ++m_RoomCount, new List<string>());
            PhoneScreen.Say("play games", "invitation " + config.InvitationId + " accepted: room " + room.RoomId);
            config.RoomUpdateListener.OnJoinedRoom(GamesStatusCodes.StatusOk, room);
        }

        public void Leave(GoogleApiClient client, IRoomUpdateListener listener, string roomId)
        {
            PhoneScreen.Say("play games", "left room " + roomId);
            listener?.OnLeftRoom(GamesStatusCodes.StatusOk, roomId);
        }

        /// <summary>Invited players never connect to the stand-in, so no message reaches a peer.</summary>
        public int SendReliableMessage(GoogleApiClient client, object callback, byte[] messageData, string roomId, string recipientParticipantId)
        {
            PhoneScreen.Say("play games", "no peer " + recipientParticipantId + " to send to");
            // Nothing is sent and -1 is always returned, the value Android gives for a failed send
            // instead of a message token.
            return -1;
        }

        /// <summary>The waiting room: "leave" leaves the room, anything else is the back button.</summary>
        public Intent GetWaitingRoomIntent(GoogleApiClient client, IRoom room, int minParticipantsToStart)
        {
            return new Intent
            {
                Screen = () =>
                {
                    string answer = PhoneScreen.Ask("play games", "waiting room " + room.RoomId + ": " + ((Room)room).Describe() + " (type leave to leave)");
                    bool leave = string.Equals(answer?.Trim(), "leave", StringComparison.OrdinalIgnoreCase);
                    // C# lets an enum hold a value with no name, so ResultLeftRoom passes through
                    // Result unchanged as 10005.
                    return (leave ? (Result)GamesActivityResultCodes.ResultLeftRoom : Result.Canceled, null);
                }
            };
        }

        private class Room : IRoom
        {
            public Room(string roomId, IEnumerable<string> invitees)
            {
                RoomId = roomId;
                Participants = new List<IParticipant> { new Participant("p_" + PlayersApi.CurrentPlayerId, true) };
                foreach (string invitee in invitees) Participants.Add(new Participant("p_" + invitee, false));
            }

            public string RoomId { get; }
            public IList<IParticipant> Participants { get; }

            public string GetParticipantId(string playerId) => "p_" + playerId;

            public string Describe() =>
                string.Join(", ", Participants.Select(p => p.ParticipantId + (p.IsConnectedToRoom ? " (connected)" : " (invited)")));
        }

        private class Participant : IParticipant
        {
            public Participant(string participantId, bool isConnectedToRoom)
            {
                ParticipantId = participantId;
                IsConnectedToRoom = isConnectedToRoom;
            }

            public string ParticipantId { get; }
            public bool IsConnectedToRoom { get; }
        }
    }
}

namespace Android.Gms.Games.MultiPlayer
{
    public interface IInvitation
    {
        string InvitationId { get; }
    }

    public interface IParticipant
    {
        string ParticipantId { get; }
        bool IsConnectedToRoom { get; }
    }

    public interface IOnInvitationReceivedListener { }
}

namespace Android.Gms.Games.MultiPlayer.RealTime
{
    public interface IRoom
    {
        string RoomId { get; }
        IList<IParticipant> Participants { get; }
        string GetParticipantId(string playerId);
    }

    public class RealTimeMessage
    {
        private readonly byte[] m_Data;

        public RealTimeMessage(string senderParticipantId, byte[] data)
        {
            SenderParticipantId = senderParticipantId;
            m_Data = data;
        }

        public string SenderParticipantId { get; }

        public byte[] GetMessageData() => m_Data;
    }

    public interface IRealTimeMessageReceivedListener { }

    public interface IRoomStatusUpdateListener { }

    public interface IRoomUpdateListener
    {
        void OnJoinedRoom(int statusCode, IRoom room);
        void OnLeftRoom(int statusCode, string roomId);
        void OnRoomCreated(int statusCode, IRoom room);
    }

    public class RoomConfig
    {
        internal IRoomUpdateListener RoomUpdateListener;
        internal List<string> Invitees = new List<string>();
        internal Bundle AutoMatchCriteria;
        internal string InvitationId;

        public static Builder InvokeBuilder(IRoomUpdateListener listener) => new Builder(listener);

        public static Bundle CreateAutoMatchCriteria(int minAutoMatchPlayers, int maxAutoMatchPlayers, long exclusiveBitMask)
        {
            // Only min and max are kept; the exclusive bit mask, which Android uses to match
            // players by role, is ignored.
            Bundle criteria = new Bundle();
            criteria.Put("min", minAutoMatchPlayers);
            criteria.Put("max", maxAutoMatchPlayers);
            return criteria;
        }

        internal string DescribeAutoMatch() =>
            AutoMatchCriteria == null ? "" : ", auto-match " + AutoMatchCriteria.Get("min") + " to " + AutoMatchCriteria.Get("max") + " opponents";

        public class Builder
        {
            private readonly RoomConfig m_Config = new RoomConfig();

            public Builder(IRoomUpdateListener listener) { m_Config.RoomUpdateListener = listener; }

            /// <summary>
            /// Both listeners are dropped in this stub, so no real-time message or room status
            /// change is ever reported, unlike on Android.
            /// </summary>
            public Builder SetMessageReceivedListener(IRealTimeMessageReceivedListener listener) => this;
            public Builder SetRoomStatusUpdateListener(IRoomStatusUpdateListener listener) => this;

            public Builder SetAutoMatchCriteria(Bundle criteria)
            {
                m_Config.AutoMatchCriteria = criteria;
                return this;
            }

            public Builder AddPlayersToInvite(IList<string> playerIds)
            {
                m_Config.Invitees.AddRange(playerIds);
                return this;
            }

            public Builder SetInvitationIdToAccept(string invitationId)
            {
                m_Config.InvitationId = invitationId;
                return this;
            }

            public RoomConfig Build() => m_Config;
        }
    }
}

namespace Android.Gms.Ads
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdListener
    {
        public virtual void OnAdLoaded() { }
    }

    /// <summary>A blank full-page ad, ready as soon as it is asked for.</summary>
    public class InterstitialAd
    {
        public InterstitialAd(Context context) { }

        public string AdUnitId { get; set; }
        public bool IsLoaded { get; private set; }
        public AdListener AdListener { get; set; }

        public void LoadAd(AdRequest request)
        {
            // The ad counts as loaded at once and OnAdLoaded runs before LoadAd returns, while
            // Android loads over the network and calls back later.
            IsLoaded = true;
            AdListener?.OnAdLoaded();
        }

        public void Show() => PhoneScreen.Say("ad", "full-page ad " + AdUnitId + " shown");
    }
}
