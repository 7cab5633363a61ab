using System.Windows.Media;

namespace IdentityModel.WPF
{
    /// <summary>
    /// Window settings for the sign-in and sign-out views; left unset, a window keeps WPF's own
    /// defaults (no title, sized by WPF, the application's icon).
    /// </summary>
    public class ViewOptions
    {
        public ViewOptions()
        {
            Title = string.Empty;
            Width = double.NaN;
            Height = double.NaN;
        }

        public string Title { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public ImageSource Icon { get; set; }
    }
}
