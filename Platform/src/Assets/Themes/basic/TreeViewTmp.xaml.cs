/*
 * Code-behind for a tree view template whose handlers stop document double clicks and comment
 * mouse presses from reaching the enclosing elements.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Platform.Assets.Themes.basic
{
  public partial class TreeviewTmp
  {
    public TreeviewTmp()
    {
      InitializeComponent();
    }

    private void Document_DoubleClick(object sender, MouseButtonEventArgs e)
    {
      // Marking the event handled stops it from bubbling further.
      e.Handled = true;
    }

    private void Comment_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      e.Handled = true;
    }
  }
}
