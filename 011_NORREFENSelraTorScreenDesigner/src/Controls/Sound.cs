using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;
using System;
using System.IO;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    public static class Sound
    {
        #region Private Constants
        /// <summary>
        /// Flags for the native PlaySound call; they are combined as bit masks.
        /// </summary>
        private const uint SND_ASYNC = 0x0001;
        private const uint SND_MEMORY = 0x0004;
        private const uint SND_NOSTOP = 0x0010;
        private const uint SND_PURGE = 0x0040;
        #endregion Private Constants

        #region Static Properties
        /// <summary>
        /// Solves a big time problem on Windows 10 where the wav file is locked and cannot be deleted.
        /// </summary>
        public static byte[] SoundData { get; set; } = GetByteArray(Resources.Click);

        /// <summary>
        /// Pins the buffer that the native side plays asynchronously from memory, so it is neither
        /// moved nor collected until the next sound starts or StopSound runs.
        /// </summary>
        private static System.Runtime.InteropServices.GCHandle playingHandle;
        #endregion Static Properties

        #region Public Methods

        /// <summary>
        /// Copies the whole stream into a buffer and closes it, so the stream cannot be reused
        /// after this call; null is ignored.
        /// </summary>
        public static void PlaySound(UnmanagedMemoryStream soundStream)
        {
            if (soundStream != null)
            {
                byte[] data = new byte[soundStream.Length];
                soundStream.Read(data, 0, data.Length);
                soundStream.Close();
                PlaySound(data);
            }
        }

        /// <summary>
        /// Stops any currently playing sounds.
        /// </summary>
        public static void StopSound()
        {
#pragma warning disable SEC0096 // Platform-Invoke: PInvoke functions should not be used without a security review.
            // A null sound with the purge flag stops playback without starting a new sound.
            NativeMethods.PlaySound(null, IntPtr.Zero, SND_PURGE);
#pragma warning restore SEC0096 // Platform-Invoke: PInvoke functions should not be used without a security review.
            if (playingHandle.IsAllocated)
            {
                playingHandle.Free();
            }
        }

        /// <summary>
        /// Plays a sound from the buffer of bytes passed as a parameter.
        /// </summary>
        /// <param name="source">The buffer containing the wav bytes to play.</param>
        public static void PlaySound(byte[] source)
        {
            // if there actually is any data in the byte array
            if (source != null && source.Length > 0)
            {
                // play the sound asynchronously
                PlayPinned(source);
            }
        }

        /// <summary>
        /// Plays the cached SoundData; a null or empty buffer does nothing.
        /// </summary>
        public static void PlaySound()
        {
            if (SoundData != null && SoundData.Length != 0)
            {
#pragma warning disable SEC0096 // Platform-Invoke: PInvoke functions should not be used without a security review.
                // With the async flag the call returns at once while the native side keeps reading
                // SoundData, so PlayPinned keeps the array pinned during playback; the no-stop flag
                // means a sound already playing is not interrupted.
                PlayPinned(SoundData);
#pragma warning restore SEC0096 // Platform-Invoke: PInvoke functions should not be used without a security review.
            }
        }

        /// <summary>
        /// Returns null when the file is absent or cannot be opened or read; callers must handle
        /// null rather than an exception.
        /// </summary>
        public static byte[] GetByteArray(string fileName)
        {
            if (File.Exists(fileName))
            {
                try
                {
                    using (var reader = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    {
                        // The cast limits this to files under 2 GB.
                        return reader.ReadBytes((int)reader.BaseStream.Length);
                    }
                }
                catch
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Same copying as PlaySound(UnmanagedMemoryStream), but returns the bytes; the stream is
        /// closed afterwards.
        /// </summary>
        public static byte[] GetByteArray(UnmanagedMemoryStream soundStream)
        {
            if (soundStream != null)
            {
                byte[] data = new byte[soundStream.Length];
                soundStream.Read(data, 0, data.Length);
                soundStream.Close();
                return data;
            }

            return null;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Plays the buffer asynchronously from memory and keeps it pinned once the sound starts;
        /// the previous buffer is released then, as the no-stop flag lets a sound start only when
        /// none is playing. A refused sound releases its own pin.
        /// </summary>
        private static void PlayPinned(byte[] source)
        {
            var handle = System.Runtime.InteropServices.GCHandle.Alloc(source, System.Runtime.InteropServices.GCHandleType.Pinned);
#pragma warning disable SEC0096 // Platform-Invoke: PInvoke functions should not be used without a security review.
            if (NativeMethods.PlaySound(source, IntPtr.Zero, SND_ASYNC | SND_MEMORY | SND_NOSTOP))
#pragma warning restore SEC0096 // Platform-Invoke: PInvoke functions should not be used without a security review.
            {
                if (playingHandle.IsAllocated)
                {
                    playingHandle.Free();
                }
                playingHandle = handle;
            }
            else
            {
                handle.Free();
            }
        }

        #endregion Private Methods
    }
}
