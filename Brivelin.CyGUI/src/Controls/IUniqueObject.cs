/*
 * Generic interface exposing one read-only identifier of type T.
 */
namespace Brivelin.CyGUI.Controls
{
    public interface IUniqueObject<T>
    {
        T Identifier
        {
            get;
        }
    }
}
