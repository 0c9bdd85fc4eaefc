// Stand-in for Unity (UnityEngine.KeyCode): the keys, numbered as Unity numbers them.
namespace UnityEngine
{
    public enum KeyCode
    {
        E = 101
    }
}
