// Working replacement of DOTween (DG.Tweening) written for this project: the surrogate value
// wrappers and the path namespace that src/DelegateFactory.cs names in its field types and usings.
using UnityEngine;

namespace DG.Tweening.Core.Surrogates
{
    public struct Vector2Wrapper
    {
        public Vector2 value;
    }

    public struct Vector3Wrapper
    {
        public Vector3 value;
    }

    public struct Vector4Wrapper
    {
        public Vector4 value;
    }

    public struct QuaternionWrapper
    {
        public Quaternion value;
    }

    public struct ColorWrapper
    {
        public Color value;
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // The scripts tween no paths; the class only makes the namespace DelegateFactory imports exist.
    public class Path { }
}
