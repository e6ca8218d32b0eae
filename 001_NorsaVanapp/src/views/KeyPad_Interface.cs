/*
 * A single setter delivers keypad display data as an untyped object.
 */
namespace NorsaVan.app.views
{
    interface KeyPad_Interface
    {
        void SetKeyPadDisplay(object info);
    }
}
