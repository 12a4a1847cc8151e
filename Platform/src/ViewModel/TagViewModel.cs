/*
 * Holds a tag's name and its visibility and selection flags. Only IsSelected raises a change
 * notification, so bound views see selection updates but not later TagName changes. Implicit
 * conversions let a string and a tag stand in for each other.
 */
using BIM.PlatformAccessLayer;

namespace Platform.ViewModel
{
    class TagViewModel : BaseViewModel
    {
        //实现标签文字
        public string TagName { get; set; }
        //实现标签可见性
        public bool IsVisible { get; private set; }
        private bool _isSelected;
        //实现标签选中性
        public bool IsSelected { get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        internal TagViewModel(string name)
        {
            TagName = name;
            IsVisible = true;
            // The property setter is used rather than the field, so a notification is raised even
            // during construction.
            IsSelected = true;
        }

        internal TagViewModel(string name, bool isVisible)
        {
            TagName = name;
            IsVisible = isVisible;
            IsSelected = true;
        }

        internal TagViewModel(string name, bool isVisible, bool isSelected)
        {
            TagName = name;
            IsVisible = isVisible;
            IsSelected = isSelected;
        }
        //隐式转换成string类型
        public static implicit operator string(TagViewModel model)
        {
            // A null model throws here, because TagName is read without a check.
            return model.TagName;
        }
        //由string隐式转换成TagViewModel
        public static implicit operator TagViewModel(string name) {
            // Gives the defaults of the one-argument constructor, so "Wall" becomes a visible,
            // selected tag named "Wall".
            return new TagViewModel(name);
        }

        internal override PlatformProxy GetProxy()
        {
            return null;
        }
    }
}
