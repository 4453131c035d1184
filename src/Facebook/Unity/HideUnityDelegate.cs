/*
 * Declares a callback that receives whether Unity is currently shown.
 */
namespace Facebook.Unity
{
    public delegate void HideUnityDelegate(bool isUnityShown);
}
