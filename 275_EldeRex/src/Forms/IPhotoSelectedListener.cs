/*
 * Internal callback that gives the tapped photo position and whether the photo is selected.
 */
namespace EldeRex.Forms
{
    interface IPhotoSelectedListener
    {
        void OnPhotoTapped(int position, bool selected);
    }
}
