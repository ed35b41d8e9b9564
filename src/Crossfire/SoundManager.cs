/*
 * Loads named sound effects and background tracks once through the content pipeline and plays,
 * pauses or stops them by name. LoadContent fills two static lists of wrapper objects, each
 * pairing the loaded SoundEffect with one prepared SoundEffectInstance and the asset name.
 * One-shot effects get a fresh instance per play, while looping effects and music reuse the stored
 * instance, so each of those plays as a single copy that can be resumed, paused or stopped. Every
 * lookup is a linear scan by exact name where the first match wins and an unknown name is silently
 * ignored.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Crossfire
{
    /// <summary>
    /// Entry in the effect list: the instance is the one reused by the looping calls, while PlaySFX
    /// only uses the SoundEffect.
    /// </summary>
    class SoundEffectExtension
    {
        public SoundEffect soundEffect;
        public SoundEffectInstance soundEffectInstance;
        public string name;

        public SoundEffectExtension(SoundEffect soundEffect, SoundEffectInstance soundEffectInstance, string name)
        {
            this.soundEffect = soundEffect;
            this.soundEffectInstance = soundEffectInstance;
            this.name = name;
        }
    }

    /// <summary>
    /// Entry in the music list; the stored instance is the only one ever played for that track, so
    /// its State tells whether the track is playing.
    /// </summary>
    class BackgroundMusicExtension
    {
        public SoundEffect soundEffect;
        public SoundEffectInstance soundEffectInstance;
        public string name;
        public BackgroundMusicExtension(SoundEffect soundEffect, SoundEffectInstance soundEffectInstance, string name)
        {
            this.soundEffect = soundEffect;
            this.soundEffectInstance = soundEffectInstance;
            this.name = name;
        }
    }

    public static class SoundManager
    {
        /// <summary>
        /// Read when a sound starts; changing them through SetSFXVolume or SetBGMVolume does not
        /// touch instances already playing.
        /// </summary>
        public static float volumeSFX = .5f, volumeBGM = .8f;

        static List<SoundEffectExtension> soundFXList = new List<SoundEffectExtension>(); //!< Stores all SFX into a list
        static List<BackgroundMusicExtension> soundBGMList = new List<BackgroundMusicExtension>(); //!< Stores all background music into a list

        public static string folderPathSFX, folderPathBGM;
        public static string currentBGM;

        /// <param name="content">ContentManager</param>
        public static void LoadContent(ContentManager content)
        {
            // The paths must be set before the Add calls below, which build each asset path by
            // prefixing these folders, e.g. "Sounds/SFX/" + "Jump".
            folderPathSFX = "Sounds/SFX/"; //!<Sets the folderPath of all SFX items to this folder.
            folderPathBGM = "Sounds/BGM/";
            //! Adds background music extensions to this list.
            AddBackgroundMusicExtension(content, "BGM");
            AddBackgroundMusicExtension(content, "MainTheme");
            // This track's instance is switched to non-looping after it is added, so it ends on
            // its own and CheckIfBGMStopped can then report it as stopped.
            AddBackgroundMusicExtension(content, "InGameStartBGM");
            AddBackgroundMusicExtension(content, "InGameLoopBGM");
            //!< Adds sound effect extensions to this list.
            AddSoundEffectExtension(content, "SqueakyToy");
            AddSoundEffectExtension(content, "menu_focus");
            AddSoundEffectExtension(content, "menu_accept");
            AddSoundEffectExtension(content, "menu_back");
            AddSoundEffectExtension(content, "Landmine");
            AddSoundEffectExtension(content, "BarbedWire");
            AddSoundEffectExtension(content, "BulletsBeGone");
            AddSoundEffectExtension(content, "MachineGun");
            AddSoundEffectExtension(content, "FallDown");
            AddSoundEffectExtension(content, "Invulnurable");
            AddSoundEffectExtension(content, "QuickSand");
            AddSoundEffectExtension(content, "Resurrection");
            AddSoundEffectExtension(content, "SpeedUp");
            AddSoundEffectExtension(content, "Jeep");
            AddSoundEffectExtension(content, "SlowMotion");
            AddSoundEffectExtension(content, "Jumping");
            AddSoundEffectExtension(content, "Hit");
            AddSoundEffectExtension(content, "Shotgun");
            AddSoundEffectExtension(content, "Explosion");
            AddSoundEffectExtension(content, "VehicleExplosion");
            AddSoundEffectExtension(content, "Handgun");
            AddSoundEffectExtension(content, "Fighter");
            AddSoundEffectExtension(content, "Bomber");
            AddSoundEffectExtension(content, "Gunshot");
            AddSoundEffectExtension(content, "AdrenalineRush");
            AddSoundEffectExtension(content, "MachineGun02");
            AddSoundEffectExtension(content, "Cursor Wrong");
            AddSoundEffectExtension(content, "Health_Pickup");
            AddSoundEffectExtension(content, "Power_Pickup");
            AddSoundEffectExtension(content, "Jump");
        }

        /// <param name="content">ContentManager</param>
        /// <param name="name">Name of soundeffect</param>
        public static void AddSoundEffectExtension(ContentManager content, string name)
        {
            // Any failure while loading or creating the instance is swallowed and the name is
            // simply not added, so later calls with that name find nothing and do nothing.
            try
            {
                SoundEffect soundEffect = content.Load<SoundEffect>(folderPathSFX + name);
                SoundEffectInstance soundInstance = soundEffect.CreateInstance();
                // Looping is set here for the stored instance only; instances made by PlaySFX keep
                // their own default and play once.
                soundInstance.IsLooped = true;
                soundInstance.Pause();
                SoundEffectExtension sfx = new SoundEffectExtension(soundEffect, soundInstance, name);
                soundFXList.Add(sfx);
            }
            catch
            {

            }
        }

        /// <param name="content">Content Manager</param>
        /// <param name="name">name of background music</param>
        public static void AddBackgroundMusicExtension(ContentManager content, string name)
        {
            try
            {
                SoundEffect soundEffect = content.Load<SoundEffect>(folderPathBGM + name);
                SoundEffectInstance soundInstance = soundEffect.CreateInstance();

                soundInstance.IsLooped = true;
                soundInstance.Stop();
                BackgroundMusicExtension bgm = new BackgroundMusicExtension(soundEffect, soundInstance, name);
                soundBGMList.Add(bgm);
                // The wrapper holds a reference to the same instance, so turning looping off after
                // the Add still takes effect for the listed entry.
                if (name == "InGameStartBGM")
                {
                    soundInstance.IsLooped = false;
                }
            }
            catch
            {
            }
        }

        /// <param name="volume">Set SFX volume</param>
        public static void SetSFXVolume(float volume)
        { //!<Adjusts the volume of SFX
            volumeSFX = volume;
        }

        /// <param name="name">Name of soundeffect</param>
        public static void PlaySFX(string name)
        { //!<Plays SFX
            for (int i = 0; i < soundFXList.Count; i++)
            {
                if (soundFXList[i].name == name)
                {
                    // A new instance per call lets the same effect overlap with itself, for
                    // example rapid gunshots.
                    SoundEffectInstance sound = soundFXList[i].soundEffect.CreateInstance();
                    sound.Volume = volumeSFX;
                    sound.Play();
                    return;
                }
            }
        }

        /// <param name="name">Name of soundeffect</param>
        public static void PlayLoopingSFX(string name)
        { //!<Plays live-looped SFX
            for (int i = 0; i < soundFXList.Count; i++)
            {
                if (soundFXList[i].name == name)
                {
                    // Uses the single stored instance, so calling again while it plays does not
                    // start a second copy, and after PauseLoopingSFX it resumes from where it
                    // paused.
                    soundFXList[i].soundEffectInstance.Volume = volumeSFX;
                    soundFXList[i].soundEffectInstance.Play();
                    return;
                }
            }
        }

        /// <param name="name">Name of soundeffect</param>
        public static void PauseLoopingSFX(string name)
        { //!<Pauses a live-looped SFX, to resume it call PlayLoopingSFX.
            for (int i = 0; i < soundFXList.Count; i++)
            {
                if (soundFXList[i].name == name)
                {
                    soundFXList[i].soundEffectInstance.Pause();
                    return;
                }
            }
        }

        /// <param name="name">Name of soundeffect</param>
        public static void StopLoopingSFX(string name)
        { //!< Stops the live-looped SFX entirely.
            for (int i = 0; i < soundFXList.Count; i++)
            {
                if (soundFXList[i].name == name)
                {
                    soundFXList[i].soundEffectInstance.Stop();
                    return;
                }
            }
        }

        /// <param name="volume">Set BGM volume</param>
        public static void SetBGMVolume(float volume)
        { //!< Adjusts the volume of the background music.
            volumeBGM = volume;
        }

        /// <param name="name">Name of soundeffect</param>
        public static void PlayBGM(string name)
        {
            // Plays background music
            currentBGM = name;
            // currentBGM has already been updated at this point, so it holds the requested name
            // even when no track by that name was loaded.
            for (int i = 0; i < soundBGMList.Count; i++)
            {
                if (soundBGMList[i].name == name)
                {
                    soundBGMList[i].soundEffectInstance.Volume = volumeBGM;
                    soundBGMList[i].soundEffectInstance.Play();
                    // After starting the requested track, every other track whose instance is
                    // currently playing is stopped; a paused track is left paused, so it could
                    // still be resumed later.
                    for (int j = 0; j < soundBGMList.Count; j++)
                    {
                        if (i != j)
                        {
                            if(soundBGMList[j].soundEffectInstance.State == SoundState.Playing)
                            {
                                soundBGMList[j].soundEffectInstance.Stop();
                            }
                        }
                    }
                    return;
                }
            }
        }

        /// <param name="name">Name of soundeffect</param>
        public static void PauseBGM(string name)
        { //!< Pauses a BGM, to resume it call PlayBGM.
            for (int i = 0; i < soundBGMList.Count; i++)
            {
                if (soundBGMList[i].name == name)
                {
                    // Pausing keeps the position, and a later PlayBGM with the same name resumes
                    // it and stops the other playing tracks.
                    soundBGMList[i].soundEffectInstance.Pause();
                    return;
                }
            }
        }

        /// <param name="name">Name of soundeffect</param>
        public static void StopBGM(string name)
        { //!< Stops a BGM entirely.
            for (int i = 0; i < soundBGMList.Count; i++)
            {
                if (soundBGMList[i].name == name)
                {
                    // Stop rewinds the track, so the next PlayBGM starts it from the beginning.
                    soundBGMList[i].soundEffectInstance.Stop();
                    return;
                }
            }
        }

        /// <param name="name">Name of soundeffect</param>
        public static bool CheckIfBGMStopped(string name)
        { //!<Checks if a BGM has stopped playing.
            for (int i = 0; i < soundBGMList.Count; i++)
            {
                // Both conditions are needed: a track that is found but playing or paused keeps
                // the scan going, and an unknown name falls through to false.
                if (soundBGMList[i].name == name && soundBGMList[i].soundEffectInstance.State == SoundState.Stopped)
                {
                    return true;
                }
            }
            // Reached for an unloaded name as well as for a loaded track that has not stopped, so
            // false does not prove the track exists.
            return false;
        }
    }
}
