using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using CrossfireCore.ServerInterface;

namespace Crossfire.Managers
{
    /// <summary>
    /// Keeps the face images the server sends (image2) for the length of a connection, asks the
    /// server for a missing face once (askface), and calls back whoever waits for one.
    /// </summary>
    public class FaceManager
    {
        private readonly MessageBuilder _Builder;
        private readonly object _Lock = new object();
        private readonly Dictionary<long, Image> _Faces = new Dictionary<long, Image>();
        private readonly Dictionary<long, List<Action<Image>>> _Waiting = new Dictionary<long, List<Action<Image>>>();
        private readonly HashSet<long> _Requested = new HashSet<long>();

        public FaceManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
        {
            _Builder = Builder;

            Handler.Image2 += Handler_Image2;
            // Face numbers belong to one server session.
            Connection.OnStatusChanged += (s, e) =>
            {
                if (e.Status == ConnectionStatuses.Disconnected)
                {
                    lock (_Lock)
                    {
                        _Faces.Clear();
                        _Waiting.Clear();
                        _Requested.Clear();
                    }
                }
            };
        }

        /// <summary>
        /// Returns the image, or null while it is missing; faceAvailable is then called once it
        /// arrives. With cacheOnly the face is not asked for: it is left to the server to send,
        /// as it does for the faces of items and map cells.
        /// </summary>
        public Image GetFace(long Face, Action<Image> faceAvailable = null, bool cacheOnly = false)
        {
            bool ask;
            lock (_Lock)
            {
                if (_Faces.TryGetValue(Face, out var image))
                {
                    return image;
                }

                if (faceAvailable != null)
                {
                    if (!_Waiting.TryGetValue(Face, out var waiting))
                    {
                        _Waiting[Face] = waiting = new List<Action<Image>>();
                    }
                    if (!waiting.Contains(faceAvailable))
                    {
                        waiting.Add(faceAvailable);
                    }
                }

                ask = !cacheOnly && _Requested.Add(Face);
            }

            if (ask)
            {
                _Builder.SendAskFace((int)Face);
            }
            return null;
        }

        /// <summary>
        /// Calls setter with the image now, or when it arrives.
        /// </summary>
        public void SetFace(long Face, Action<Image> setter)
        {
            var image = GetFace(Face, setter);
            if (image != null)
            {
                setter(image);
            }
        }

        private void Handler_Image2(object sender, MessageHandler.Image2EventArgs e)
        {
            // GDI+ reads the stream for as long as the image lives, so it is not disposed.
            Image image = Image.FromStream(new MemoryStream(e.ImageData));
            List<Action<Image>> waiting;

            lock (_Lock)
            {
                _Faces[e.ImageFace] = image;
                _Requested.Remove(e.ImageFace);
                if (_Waiting.TryGetValue(e.ImageFace, out waiting))
                {
                    _Waiting.Remove(e.ImageFace);
                }
            }

            waiting?.ForEach(x => x(image));
        }
    }
}
