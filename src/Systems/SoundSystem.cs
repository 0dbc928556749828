/*
 * Loads the game's sound effects from the StarTrekAndroidGame sound content manager at
 * construction and exposes one method per game or UI event that plays, stops or pauses a sound.
 * Some sounds play straight from their SoundEffect, which starts a new fire-and-forget voice per
 * call and cannot be stopped later. Others play through one prebuilt SoundEffectInstance, so a
 * matching Stop or Pause method can end them. The sustained phaser sound is a looped instance
 * driven by Resume and Pause, and button clicks and explosions pick one of four effects at random.
 */
using System;
using Microsoft.Xna.Framework.Audio;

namespace StarTrekGameAndroid.Systems
{
    public class SoundSystem
    {
        /* Start of In-game Sounds */
        //Player Ship sounds

        SoundEffect m_PlayerShipFiringSoundBegin;
        /// <summary>
        /// Sustained phaser sound; only its looped instance is used, driven by Resume and Pause.
        /// </summary>
        SoundEffect m_PlayerShipFiringSoundMiddle;
        SoundEffect m_Explosion1;
        SoundEffect m_Explosion2;
        SoundEffect m_Explosion3;
        SoundEffect m_Explosion4;
        SoundEffect m_TorpedoMode;


        /// <summary>
        /// Red alert plays through its instance so RedAlertSoundStop can cut it off.
        /// </summary>
        SoundEffect m_RedAlertSound;
        SoundEffect m_PlayerShipFiringTorpedoSound;



        /// <summary>
        /// Each instance is a single voice: playing it again reuses that voice rather than layering
        /// a second copy.
        /// </summary>
        SoundEffectInstance m_PlayerShipFiringTorpedoSoundInstance;
        SoundEffectInstance m_PlayerShipFiringSoundBeginInstance;

        SoundEffect m_PlayerShipFiringTractorBeamSound;
        SoundEffectInstance m_PlayerShipFiringTractorBeamSoundInstance;

        SoundEffectInstance m_PlayerShipFiringSoundMiddleInstance;

        SoundEffectInstance m_AsteroidExplodeInstance;


        /* End of In-game sounds */


        /* Start of UI Sounds & SoundInstances */

        //Red Alert!
        SoundEffectInstance m_RedAlertSoundInstance;

        SoundEffect m_DilithiumLoadedSound;
        SoundEffectInstance m_DilithiumLoadedSoundInstance;

        SoundEffect m_Button1Sound;
        SoundEffectInstance m_Button1SoundInstance;

        SoundEffect m_Button2Sound;
        SoundEffectInstance m_Button2SoundInstance;

        SoundEffect m_Button3Sound;
        SoundEffectInstance m_Button3SoundInstance;

        SoundEffect m_Button4Sound;
        SoundEffectInstance m_Button4SoundInstance;

        float m_EnemyShipFiringSoundPreMutedVolume;
        private Boolean m_IsSoundMute = false;
        float m_SoundsEffectsPreMutedVolume;

        /// <summary>
        /// One shared generator, so successive random picks come from a single sequence rather than
        /// reseeded ones.
        /// </summary>
        Random m_Random = new Random();

        public Boolean IsSoundMute
        {
            get { return m_IsSoundMute; }
        }

        /// <summary>
        /// Expects i_Game to be a StarTrekAndroidGame whose sound content manager can load each
        /// asset path below; all effects are loaded before any instance is created from them.
        /// </summary>
        public SoundSystem(Microsoft.Xna.Framework.Game i_Game)
        {
            //Player Ship sounds

            m_PlayerShipFiringSoundBegin = (i_Game as StarTrekAndroidGame).m_SoundsContentManager.Load<SoundEffect>("Systems\\Sounds\\Federation\\Weapons\\FederationPhaserBegin");
            m_PlayerShipFiringSoundMiddle = (i_Game as StarTrekAndroidGame).m_SoundsContentManager.Load<SoundEffect>("Systems\\Sounds\\Federation\\Weapons\\FederationPhaserMiddle");
            m_PlayerShipFiringTorpedoSound = (i_Game as StarTrekAndroidGame).m_SoundsContentManager.Load<SoundEffect>("Systems\\Sounds\\Federation\\Weapons\\Photon");
            m_Explosion1 = (i_Game as StarTrekAndroidGame).m_SoundsContentManager.Load<SoundEffect>("Systems\\Sounds\\Explosions\\Explosion1");
            m_Explosion2 = (i_Game as StarTrekAndroidGame).m_SoundsContentManager.Load<SoundEffect>("Systems\\Sounds\\Explosions\\Explosion2");
            m_Explosion3 = (i_Game as StarTrekAndroidGame).m_SoundsContentManager.Load<SoundEffect>("Systems\\Sounds\\Explosions\\Explosion3");
            m_Explosion4 = (i_Game as StarTrekAndroidGame).m_SoundsContentManager.Load<SoundEffect>("Systems\\Sounds\\Explosions\\Explosion4");
            m_RedAlertSound = (i_Game as StarTrekAndroidGame).m_SoundsContentManager.Load<SoundEffect>("Systems\\Sounds\\Alerts\\Federation\\RedAlert");
            m_PlayerShipFiringTractorBeamSound = (i_Game as StarTrekAndroidGame).m_SoundsContentManager.Load<SoundEffect>("Systems\\Sounds\\Federation\\Weapons\\tractor");

            m_TorpedoMode = (i_Game as StarTrekAndroidGame).m_SoundsContentManager.Load<SoundEffect>("Systems\\Sounds\\Federation\\Weapons\\torpinitiate");

            m_DilithiumLoadedSound = (i_Game as StarTrekAndroidGame).m_SoundsContentManager.Load<SoundEffect>("Systems\\Sounds\\DilithiumLoaded");

            m_Button1Sound = (i_Game as StarTrekAndroidGame).m_SoundsContentManager.Load<SoundEffect>("Systems\\Sounds\\UI\\Button1");
            m_Button2Sound = (i_Game as StarTrekAndroidGame).m_SoundsContentManager.Load<SoundEffect>("Systems\\Sounds\\UI\\Button2");
            m_Button3Sound = (i_Game as StarTrekAndroidGame).m_SoundsContentManager.Load<SoundEffect>("Systems\\Sounds\\UI\\Button3");
            m_Button4Sound = (i_Game as StarTrekAndroidGame).m_SoundsContentManager.Load<SoundEffect>("Systems\\Sounds\\UI\\Button4");

            //For Player Ship Phasers:
            m_PlayerShipFiringSoundBeginInstance = m_PlayerShipFiringSoundBegin.CreateInstance();

            //For Player Ship Phasers:
            m_PlayerShipFiringSoundMiddleInstance = m_PlayerShipFiringSoundMiddle.CreateInstance();

            m_AsteroidExplodeInstance = m_Explosion1.CreateInstance();
            m_AsteroidExplodeInstance = m_Explosion2.CreateInstance();


            //For Red Alert!
            m_RedAlertSoundInstance = m_RedAlertSound.CreateInstance();

            //For Player Ship Torpedo!
            m_PlayerShipFiringTorpedoSoundInstance = m_PlayerShipFiringTorpedoSound.CreateInstance();
            
            //For Player Ship tractor beam
            m_PlayerShipFiringTractorBeamSoundInstance = m_PlayerShipFiringTractorBeamSound.CreateInstance();

            //For Dilithium Loaded!
            m_DilithiumLoadedSoundInstance = m_DilithiumLoadedSound.CreateInstance();

            m_Button1SoundInstance = m_Button1Sound.CreateInstance();
            m_Button2SoundInstance = m_Button2Sound.CreateInstance();
            m_Button3SoundInstance = m_Button3Sound.CreateInstance();
            m_Button4SoundInstance = m_Button4Sound.CreateInstance();

            // Looping is set here, before the instance is ever played, so each Resume continues
            // one continuous loop.
            m_PlayerShipFiringSoundMiddleInstance.IsLooped = true;
        }

        public void ButtonSoundRandom()
        {
            // Next(1, 5) returns 1 to 4 inclusive, so each of the four cases can occur; a roll of
            // 3 plays Button3.
            int soundNumber = m_Random.Next(1, 5);
            switch (soundNumber)
            {
                case 1:
                    m_Button1SoundInstance.Play();
                    break;
                case 2:
                    m_Button2SoundInstance.Play();
                    break;
                case 3:
                    m_Button3SoundInstance.Play();
                    break;
                case 4:
                    m_Button4SoundInstance.Play();
                    break;
            }
        }
        public void DilithiumLoadedSound()
        {
            // Uses the single instance, so a repeated call replays that voice instead of stacking
            // another.
            m_DilithiumLoadedSoundInstance.Play();
        }

        public void TorpedoMode()
        {
            // Plays the effect directly, so calls close together overlap and cannot be stopped.
            m_TorpedoMode.Play();
        }
        public void RedAlertSound()
        {
            m_RedAlertSoundInstance.Play();
        }
        public void RedAlertSoundStop()
        {
            m_RedAlertSoundInstance.Stop();
        }

        public void PlayerShipFiringSoundBegin()
        {
            // Plays the effect directly rather than through m_PlayerShipFiringSoundBeginInstance,
            // so each call is a separate voice.
            m_PlayerShipFiringSoundBegin.Play();
        }

        public void ExplosionSoundRandom()
        {
            // Same 1 to 4 roll as the button sounds; direct Play lets several explosions sound at
            // once.
            int soundNumber = m_Random.Next(1, 5);
            switch (soundNumber)
            {
                case 1:
                    m_Explosion1.Play();
                    break;
                case 2:
                    m_Explosion2.Play();
                    break;
                case 3:
                    m_Explosion3.Play();
                    break;
                case 4:
                    m_Explosion4.Play();
                    break;
            }
        }
       

        public void PlayerShipFiringTorpedoSound()
        {
            m_PlayerShipFiringTorpedoSound.Play();
        }

        public void PlayerShipFiringSoundMiddle()
        {
            // Resume continues the looped phaser from where the last Pause left it.
            m_PlayerShipFiringSoundMiddleInstance.Resume();
        }
        public void PlayerShipFiringSoundMiddleStop()
        {
            // Pause keeps the playback position, so the next Resume carries on instead of
            // restarting.
            m_PlayerShipFiringSoundMiddleInstance.Pause();
           
        }

        public void PlayerShipFiringTractorBeamSound()
        {
            // The tractor beam uses its instance so it can be stopped when firing ends.
            m_PlayerShipFiringTractorBeamSoundInstance.Play();
        }

        public void PlayerShipFiringTractorBeamSoundStop()
        {
            // Stop ends the tractor beam voice; a later Play starts it again from the beginning.
            m_PlayerShipFiringTractorBeamSoundInstance.Stop();
        }


    }
}
