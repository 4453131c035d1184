/*
 * Lists the platforms this code tells apart, with Unknown as zero.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace Facebook.Unity {
    internal enum FacebookUnityPlatform {
        Unknown = 0,
        Android,
        IOS,
        WebGL,
        WebPlayer
    }
}
