using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace GladiatorsEscapade
{
    /// <summary>
    /// Loads sounds by name and plays them; one for the music, one for the sound effects.
    /// </summary>
    public class AudioManager
    {
        #region Fields

        /// <summary>
        /// Holds the music or the sound effects: MyGame makes one manager for each.
        /// </summary>
        IServiceProvider m_services;
        ContentManager m_content;
        Dictionary<string, SoundEffect> m_sounds = new Dictionary<string, SoundEffect>();
        List<SoundEffectInstance> m_playing = new List<SoundEffectInstance>();

        #endregion

        #region Initialization

        /// <summary>
        /// Constructs an audio manager loading from the game's content.
        /// </summary>
        public AudioManager(IServiceProvider services)
        {
            m_services = services;
        }

        /// <summary>
        /// Loads a sound under a name, once.
        /// </summary>
        public void LoadSound(string name, string assetName)
        {
            // The content manager is made on the first load and kept. After UnloadContent it can
            // load again, since a ContentManager stays usable once unloaded.
            if (m_content == null)
                m_content = new ContentManager(m_services, "Content");

            // A name already loaded keeps its first asset; loading it again under another asset
            // name does nothing.
            if (!m_sounds.ContainsKey(name))
                m_sounds.Add(name, m_content.Load<SoundEffect>(assetName));
        }

        /// <summary>
        /// Stops every sound and unloads them; they may be loaded again.
        /// </summary>
        public void UnloadContent()
        {
            // The instances are disposed before their sounds are dropped and unloaded.
            StopAllSounds();
            m_sounds.Clear();

            if (m_content != null)
                m_content.Unload();
        }

        #endregion

        #region Playing

        /// <summary>
        /// Plays a loaded sound, looping it if asked.
        /// </summary>
        public void PlaySound(string name, bool loop)
        {
            // A name not loaded throws KeyNotFoundException. Each call makes a new instance, so
            // one sound can play over itself.
            SoundEffectInstance instance = m_sounds[name].CreateInstance();
            instance.IsLooped = loop;
            instance.Play();
            m_playing.Add(instance);
        }

        /// <summary>
        /// Stops every sound playing.
        /// </summary>
        public void StopAllSounds()
        {
            foreach (SoundEffectInstance instance in m_playing)
                instance.Dispose();

            m_playing.Clear();
        }

        /// <summary>
        /// Lets go of the sounds that have finished, releasing their voices.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // A looped instance never stops by itself, so it stays in the list until
            // StopAllSounds.
            foreach (SoundEffectInstance instance in m_playing.FindAll(instance => instance.State == SoundState.Stopped))
                instance.Dispose();

            m_playing.RemoveAll(instance => instance.IsDisposed);
        }

        #endregion
    }
}
