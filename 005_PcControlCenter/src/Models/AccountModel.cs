/*
 * Bindable account data for the UI: an id, a display name and an avatar image source, each raising
 * change notifications. It also has a padding value for the avatar image.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Xaml;

namespace PcControlCenter.Models
{
    internal class AccountModel : ObservableObject
    {
        private string _id;
        private string _name;
        private Microsoft.UI.Xaml.Media.ImageSource _avatarSource;


        public string Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }


        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }
        public Microsoft.UI.Xaml.Media.ImageSource AvatarSource
        {
            get => _avatarSource;
            set => SetProperty(ref _avatarSource, value);
        }

        /// <summary>
        /// Starts as a uniform Thickness of -5 on all four sides; bindings can replace it through
        /// the setter.
        /// </summary>
        private Thickness _imagePadding = new(-5);
        public Thickness ImagePadding
        {
            get => _imagePadding;
            set => SetProperty(ref _imagePadding, value);
        }
    }
}
