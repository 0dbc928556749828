 /*
  * Runs Google Play Games real-time multiplayer as an Android Activity. A room is created by quick
  * match, by the select-players UI or by accepting an invitation found in the connection hint, and
  * the room id is saved once the room exists. The waiting-room UI is then opened, and its result
  * in onActivityResult starts the game or leaves the room. Peer callbacks refresh mParticipants,
  * and once enough players are connected the game starts and a one-byte start message goes to
  * every other participant. The screen is kept on from room creation or join until the room is
  * left or creation fails.
  */
 using System;
 using System.Collections.Generic;
 using System.Linq;

 using Android.App;
 using Android.Content;
 using Android.Gms.Common;
 using Android.Gms.Common.Apis;
 using Android.Gms.Games;
 using Android.Gms.Games.MultiPlayer;
 using Android.Gms.Games.MultiPlayer.RealTime;
 using Android.OS;
 using Android.Runtime;
 using Android.Views;
 using Android.Widget;

namespace StarTrekGameAndroid.Systems
{
    /// <summary>
    /// Implements the message, room-status, room-update and invitation listener interfaces, so the
    /// same instance is handed to the room builder, to Leave and to the invitation registration.
    /// </summary>
    [Android.App.Activity(Label = "Multiplayer")]
    class Multiplayer : Android.App.Activity, Android.Gms.Games.MultiPlayer.RealTime.IRealTimeMessageReceivedListener, Android.Gms.Games.MultiPlayer.RealTime.IRoomStatusUpdateListener, Android.Gms.Games.MultiPlayer.RealTime.IRoomUpdateListener, IOnInvitationReceivedListener
    {
        // Request codes for the UIs that we show with startActivityForResult:
        readonly static int RC_SELECT_PLAYERS = 10000;
        readonly static int RC_WAITING_ROOM = 10002;

        // extra value reading:
        public readonly static string EXTRA_MIN_AUTOMATCH_PLAYERS = "min_automatch_players";
        public readonly static string EXTRA_MAX_AUTOMATCH_PLAYERS = "max_automatch_players";
        /// <summary>
        /// Key under which onConnected looks for an invitation parcelable in the connection hint.
        /// </summary>
        private static string EXTRA_INVITATION = "invitation";

        // minimum players required for our game (For my game this is just 2 - a single opponent)
        readonly static int MIN_PLAYERS = 2;

        // Are we playing?
        bool mPlaying = false;

        // Did *we* leave the waiting room intentionally? (so we know to ignore onActivityResult)
        bool mWaitingRoomFinishedFromCode = false;

        // unique string to identify the room
        string mRoomId = null;

        // Incoming Invitation
        string mIncomingInvitationId = null;

        /// <summary>
        /// startGame casts this to StarTrekAndroidGame, so it must be set before any room reaches
        /// the start path.
        /// </summary>
        public Microsoft.Xna.Framework.Game m_Game;
        public GameScreens.PlayScreen m_PlayScreen;

        /// <summary>
        /// Set to this in OnCreate and registered with the Invitations API once the client
        /// connects.
        /// </summary>
        private IOnInvitationReceivedListener mListener;

        // Participants of the interrupted match
        IList<IParticipant> mParticipants = null;

        // My participant ID in the currently active game
        string mMyId = null;

        /// <summary>
        /// One shared one-byte buffer reused for every outgoing message; byte value 1 is the
        /// start-game command.
        /// </summary>
        byte[] messages = new byte[1];

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            mListener = this;
            // Reports this activity to the navigation bridge as soon as it exists, before any room
            // work.
            Activity1.NavigationBridge.FinishedNavigating(this);
        }

         // Returns a new room config builder with common settings added
         private RoomConfig.Builder makeBasicRoomConfigBuilder()
         {
             // The builder is created with this activity as room-update listener, so OnRoomCreated
             // and OnJoinedRoom come back here; message and status listeners are added next.
             RoomConfig.Builder builder = RoomConfig.InvokeBuilder(this);
             builder.SetMessageReceivedListener(this);
             builder.SetRoomStatusUpdateListener(this);
             return builder;
         }

            public void createQuickMatch()
        {
           // Criteria of min 1, max 1 auto-matched opponents with exclusive mask 0 give a
           // two-player room with one random opponent, matching MIN_PLAYERS of 2.
           Bundle autoMatchCriteria = RoomConfig.
                   CreateAutoMatchCriteria(1, 1, 0);
           RoomConfig.Builder roomConfigBuilder = makeBasicRoomConfigBuilder();
           roomConfigBuilder.SetAutoMatchCriteria(autoMatchCriteria);
           RoomConfig roomConfig = roomConfigBuilder.Build();
            // Create returns at once; its outcome arrives later in OnRoomCreated, which stores the
            // room id and opens the waiting room.
            GamesClass.RealTimeMultiplayer.Create(Activity1.googleapiclient, roomConfig);
           Window.AddFlags(WindowManagerFlags.KeepScreenOn);
        }


        public void invitePlayers()
        {
            // The picker lets the user choose 1 to 3 opponents; its result is handled under
            // RC_SELECT_PLAYERS.
            Intent intent = GamesClass.RealTimeMultiplayer.
                    GetSelectOpponentsIntent(Activity1.googleapiclient, 1, 3);
           
                                    Microsoft.Xna.Framework.Game.Activity.StartActivityForResult(intent, RC_SELECT_PLAYERS);
            }


        /// <summary>
        /// Does nothing when no room id is stored, and clears the id after leaving, so repeated
        /// calls from onStop and OnDisconnectedFromRoom send only one Leave.
        /// </summary>
        public void leaveRoom()
        {
            if (mRoomId != null)
            {
                GamesClass.RealTimeMultiplayer.Leave(Activity1.googleapiclient, this, mRoomId);
                Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                mRoomId = null;
            }
        }
        /// <summary>
        /// Handles both request codes; the select-players branch creates a room, and the
        /// waiting-room branch starts the game or leaves.
        /// </summary>
        public void onActivityResult(int request, Result response, Intent data)
        {
         
            base.OnActivityResult(request, response, data);

            if (request == RC_SELECT_PLAYERS)
            {
                // we got the result from the "select players" UI -- ready to create the room
                if (response != Result.Ok)
                {
                    // user canceled
                    return;
                }
                // get the invitee list
                // Player IDs of the opponents picked in the select-players UI.
                IList<String> invitees = data.GetStringArrayListExtra(Android.Gms.Games.GamesClass.ExtraPlayerIds);

                // get auto-match criteria
                Bundle autoMatchCriteria;
                // Both counts default to 0; only when either is positive is auto-match added. For
                // example min 1 and max 1 with one invitee fills one seat by invitation and one by
                // auto-match.
                int minAutoMatchPlayers = data.GetIntExtra(EXTRA_MIN_AUTOMATCH_PLAYERS, 0);
                int maxAutoMatchPlayers = data.GetIntExtra(EXTRA_MAX_AUTOMATCH_PLAYERS, 0);
                if (minAutoMatchPlayers > 0 || maxAutoMatchPlayers > 0)
                {
                    autoMatchCriteria = RoomConfig.
                            CreateAutoMatchCriteria(minAutoMatchPlayers, maxAutoMatchPlayers, 0);
  
                }
                else
                {
                    autoMatchCriteria = null;
                }

                // create the room
                RoomConfig.Builder roomConfigBuilder = makeBasicRoomConfigBuilder();
                roomConfigBuilder.AddPlayersToInvite(invitees);
                if (autoMatchCriteria != null)
                {
                    roomConfigBuilder.SetAutoMatchCriteria(autoMatchCriteria);
                }
                RoomConfig roomConfig = roomConfigBuilder.Build();
                GamesClass.RealTimeMultiplayer.Create(Activity1.googleapiclient, roomConfig);

                // prevent screen from sleeping during handshake
                Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            }
            if (request == RC_WAITING_ROOM)
            {
               
                // A waiting room closed by FinishActivity below still reports back under
                // RC_WAITING_ROOM. This flag is set before closing it, so that second report
                // returns here and startGame runs only once; the next waiting room clears it.
                if (mWaitingRoomFinishedFromCode)
                {
                    return;
                }

                // Ok means the waiting room reported the room ready.
                if (response == Result.Ok)
                {
                    // (start game)
                    mWaitingRoomFinishedFromCode = true;
                    Microsoft.Xna.Framework.Game.Activity.FinishActivity(RC_WAITING_ROOM);
                    startGame();
                }
                else if (response == Result.Canceled)
                {
                    // Waiting room was dismissed with the back button: leave the room.
                    leaveRoom();
                }
                else if (response == (Result)Android.Gms.Games.GamesActivityResultCodes.ResultLeftRoom)
                {
                    // player wants to leave the room.
                    leaveRoom();
                }
            }
        }

        /// <summary>
        /// Sets the score on the game to 10000 and then finishes the game's main activity.
        /// </summary>
        void startGame()
        
        {
            (m_Game as StarTrekAndroidGame).m_Score = 10000;
            (m_Game as StarTrekAndroidGame).m_MainActivity.Finish();
        }

        /// <summary>
        /// Leave is sent through the client, so it runs before the client is disconnected.
        /// </summary>
        public void onStop()
        {
            leaveRoom();

            base.OnStop();

            Activity1.googleapiclient.Disconnect();
        }

        // Called when we receive a real-time message from the network.
        public void onRealTimeMessageReceived(RealTimeMessage rtm)
        {
        }
        // returns whether there are enough players to start the game
        bool shouldStartGame(IRoom room)
        {
            // Counts only participants whose IsConnectedToRoom is true; with two participants of
            // whom one is connected the count is 1, below MIN_PLAYERS, so it returns false.
            int connectedPlayers = 0;
            foreach (IParticipant p in room.Participants)
            {
                if (p.IsConnectedToRoom) ++connectedPlayers;
            }

            return connectedPlayers >= MIN_PLAYERS;
        }

        // Returns whether the room is in a state where the game should be canceled.
        bool shouldCancelGame(IRoom room)
        {
            // Returns false for every room, so the Leave calls guarded by it in the
            // peer-disconnect, peer-left and peer-declined handlers do not run.
            return false;
        }

        // Called when peers connect to the room; starts the game once enough players are connected.
        public void onPeersConnected(IRoom room, List<string> peers)
        {
            // Acts only while mPlaying is false, so the start command is tied to the pre-game
            // phase.
            if (!mPlaying)
            {
                if (shouldStartGame(room))
                {
                    startGame();
                    // Writes the start command into the shared buffer before the send loop reads
                    // it.
                    messages[0] = 1; // start game command message.
                    // Iterates mParticipants as refreshed by OnPeersConnected just before this
                    // call.
                    foreach (IParticipant p in mParticipants)
                    {
                        // mMyId comes from OnConnectedToRoom; comparing against it keeps the
                        // message from being sent to ourselves.
                        if (!p.ParticipantId.Equals(mMyId))
                        {
                            GamesClass.RealTimeMultiplayer.SendReliableMessage(Activity1.googleapiclient, null, messages, mRoomId,
                                    p.ParticipantId);
                        }
                    }
                }
            }
        }

        public void onPeersDisconnected(IRoom room, IList<string> peers)
        {

            // Leaves the room and lets the screen sleep only if shouldCancelGame reports the room
            // as broken before play.
            if (!mPlaying)
            {
                // opponent left before game started
                if (shouldCancelGame(room))
                {
                    GamesClass.RealTimeMultiplayer.Leave(Activity1.googleapiclient, null, mRoomId);
                    Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                }
            }

        }
        public void onPeerLeft(IRoom room, IList<string> peers)
        {

            if (!mPlaying)
            {
                // opponent left before game started
                if (shouldCancelGame(room))
                {
                    GamesClass.RealTimeMultiplayer.Leave(Activity1.googleapiclient, null, mRoomId);
                    Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                }
            }
        }
        public void onPeerDeclined(IRoom room, IList<string> peers)
        {

            if (!mPlaying)
            {
                // opponent left before game started
                if (shouldCancelGame(room))
                {
                    GamesClass.RealTimeMultiplayer.Leave(Activity1.googleapiclient, null, mRoomId);
                    Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                }

            }
        }
        public void onConnectionSuspended(int i)
        {
            // Reconnects right away when the client connection is suspended.
            Activity1.googleapiclient.Connect();
        }


        protected override void OnStart()
        {
            base.OnStart();
            // Connects only when not already connected; onConnected then registers for
            // invitations.
            if (!Activity1.googleapiclient.IsConnected)
            {
                Activity1.googleapiclient.Connect();
            }
        }


        public void onConnected(Bundle connectionHint)
        {
   
            // Registers for invitations first, so an invitation arriving while connected reaches
            // onInvitationReceived.
            GamesClass.Invitations.RegisterInvitationListener(Activity1.googleapiclient, mListener);

            if (connectionHint != null)
            {
                // A non-null invitation in the connection hint is accepted by joining its room;
                // the join result arrives in OnJoinedRoom.
                Android.Gms.Games.MultiPlayer.IInvitation inv = (Android.Gms.Games.MultiPlayer.IInvitation)connectionHint.GetParcelable(EXTRA_INVITATION);

                // accept invitation
                if (inv != null)
                {
                    RoomConfig.Builder roomConfigBuilder = makeBasicRoomConfigBuilder();
                    roomConfigBuilder.SetInvitationIdToAccept(inv.InvitationId);
                    GamesClass.RealTimeMultiplayer.Join(Activity1.googleapiclient, roomConfigBuilder.Build());

                    // prevent screen from sleeping during handshake
                    Window.AddFlags(WindowManagerFlags.KeepScreenOn);
                }
                
            }
        }

        /// <summary>
        /// Incoming real-time messages, including the start command byte, are received here but not
        /// acted on.
        /// </summary>
        public void OnRealTimeMessageReceived(RealTimeMessage message)
        {
        }

        public void onInvitationReceived(Android.Gms.Games.MultiPlayer.IInvitation invitation)
        {
            // Keeps only the most recent invitation id, replacing any earlier one.
            mIncomingInvitationId = invitation.InvitationId;
        }
        public void OnConnectedToRoom(IRoom room)
        {
            // get participants and my ID:
            mParticipants = room.Participants;
            // Maps the signed-in player id to this room's participant id, used to skip ourselves
            // when sending.
            mMyId = room.GetParticipantId(GamesClass.Players.GetCurrentPlayerId(Activity1.googleapiclient));

            // save room ID if its not initialized in onRoomCreated() so we can leave cleanly before game starts.
            if (mRoomId == null)
                mRoomId = room.RoomId;
        }

        /// <summary>
        /// Leaves the room and clears the keep-screen-on flag when the connection to the room
        /// drops.
        /// </summary>
        public void OnDisconnectedFromRoom(IRoom room)
        {
            leaveRoom();
            Window.ClearFlags(WindowManagerFlags.KeepScreenOn);

        }

        public void OnP2PConnected(string participantId)
        {


        }

        public void OnP2PDisconnected(string participantId)
        {

        }



        /// <summary>
        /// This and the status callbacks below only refresh the cached participant list, skipping a
        /// null room.
        /// </summary>
        public void OnPeerDeclined(Android.Gms.Games.MultiPlayer.RealTime.IRoom room, IList<string> participantIds)
        {
            if (room != null)
            {
                mParticipants = room.Participants;
            }
        }


        public void OnPeerInvitedToRoom(Android.Gms.Games.MultiPlayer.RealTime.IRoom room, IList<string> participantIds)
        {
            if (room != null)
            {
                mParticipants = room.Participants;
            }
        }

        public void OnPeerJoined(Android.Gms.Games.MultiPlayer.RealTime.IRoom room, IList<string> participantIds)
        {
            if (room != null)
            {
                mParticipants = room.Participants;
            }
        }


        public void OnPeerLeft(Android.Gms.Games.MultiPlayer.RealTime.IRoom room, IList<string> participantIds)
        {
            if (room != null)
            {
                mParticipants = room.Participants;
            }
        }

        public void OnPeersConnected(Android.Gms.Games.MultiPlayer.RealTime.IRoom room, IList<string> participantIds)
        {
            if (room != null)
            {
                mParticipants = room.Participants;
            }
            // Forwards to the lower-case handler, which takes a List, so the ids are copied with
            // ToList.
            onPeersConnected(room, participantIds.ToList());
        }

        public void OnPeersDisconnected(Android.Gms.Games.MultiPlayer.RealTime.IRoom room, IList<string> participantIds)
        {
            if (room != null)
            {
                mParticipants = room.Participants;
            }
        }

        public void OnRoomAutoMatching(Android.Gms.Games.MultiPlayer.RealTime.IRoom room)
        {

            if (room != null)
            {
                mParticipants = room.Participants;
            }
        }

        public void OnRoomConnecting(Android.Gms.Games.MultiPlayer.RealTime.IRoom room)
        {
            if (room != null)
            {
                mParticipants = room.Participants;
            }
        }

        public void OnJoinedRoom(int statusCode, Android.Gms.Games.MultiPlayer.RealTime.IRoom room)
        {
            // A failed join returns without showing the waiting room.
            if (statusCode != GamesStatusCodes.StatusOk)
            {
                return;
            }

            // show waiting room UI:
            mWaitingRoomFinishedFromCode = false;
            // int.MaxValue as the minimum to start is a count no room reaches, so the waiting room
            // is not closed by participant count.
            Intent i = GamesClass.RealTimeMultiplayer.GetWaitingRoomIntent(Activity1.googleapiclient, room, int.MaxValue);
            Microsoft.Xna.Framework.Game.Activity.StartActivityForResult(i, RC_WAITING_ROOM);
        }

        public void OnLeftRoom(int statusCode, string roomId)
        {

        }

        public void OnRoomConnected(int statusCode, Android.Gms.Games.MultiPlayer.RealTime.IRoom room)
        {
            if (room != null)
            {
                mParticipants = room.Participants;
            }

        }

        /// <summary>
        /// On failure only the keep-screen-on flag is cleared; no room id is stored.
        /// </summary>
        public void OnRoomCreated(int statusCode, Android.Gms.Games.MultiPlayer.RealTime.IRoom room)
        {
            if (statusCode != GamesStatusCodes.StatusOk)
            {
                Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                return;
            }

            // save room ID so we can leave cleanly before the game starts.
            mRoomId = room.RoomId;
            // Clearing the flag before opening a new waiting room lets its result be handled in
            // onActivityResult.
            mWaitingRoomFinishedFromCode = false;
            Intent i = GamesClass.RealTimeMultiplayer.GetWaitingRoomIntent(Activity1.googleapiclient, room, int.MaxValue);
            Microsoft.Xna.Framework.Game.Activity.StartActivityForResult(i, RC_WAITING_ROOM);
        }
    }
}
