using System.Collections.Generic;

namespace Crossfire.Managers
{
    /// <summary>
    /// Looks up the faces of the animations the server sent (GameInstance.Animations).
    /// </summary>
    public class AnimationDataManager
    {
        private readonly Dictionary<ushort, ushort[]> _Animations;

        public AnimationDataManager(Dictionary<ushort, ushort[]> Animations)
        {
            _Animations = Animations;
        }

        /// <summary>
        /// The face of the given frame, counted round the animation, or 0 for an unknown animation.
        /// </summary>
        public int GetAnimationFrame(ushort Animation, int Frame)
        {
            if (!_Animations.TryGetValue(Animation, out var faces) || faces.Length == 0)
            {
                return 0;
            }
            return faces[Frame % faces.Length];
        }
    }
}
