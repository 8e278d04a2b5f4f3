/*
 * Builds two Telerik grid columns whose cells are buttons that forward clicks to a public
 * ButtonClick event, with the sender button carrying the row's data item in CommandParameter.
 * MyPlayButton also looks for the row's video by searching the "Video" folder tree under the
 * application base directory, and picks a play or memo icon depending on whether the resulting
 * path exists.
 */
using System;
using System.Data;
using System.Linq;
using SL_EAL;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.IO;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace TalmeRix
{
    public class MyPlayButton : Telerik.Windows.Controls.GridViewColumn
    {
        public delegate void OnClick(object o, RoutedEventArgs e);
        public event OnClick ButtonClick;

        void OnClickRelease(object o, RoutedEventArgs e)
        {
            // Raising the event with no subscribers would throw a NullReferenceException, so it is
            // skipped.
            if (ButtonClick != null)
                this.ButtonClick(o, e);
        }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            Button button = cell.Content as Button;
            // A recycled cell already holds a Button, so the button and its image are built only
            // when the content is not one.
            if (button == null)
            {
                button = new Button();

                Image img = new Image();
                img.Height = 40;
                img.Width = 40;
                img.Stretch = Stretch.UniformToFill;

                button.Content = img;
                button.Style = Application.Current.Resources["TransparentButton"] as Style;
            }

            // The file check runs on every call, so a reused button shows the icon for its
            // current row.
            Image icon = button.Content as Image;
            // The row's VideoPath field (empty when absent) is the search text, and the empty
            // third argument starts the search at the base directory's Video folder.
            var PPath = GetVideoPath("Video", SelfDataObject.GetFieldValue(dataItem, "VideoPath", "").ToString(),"");
            if (File.Exists(PPath))
                icon.Source = new BitmapImage(new Uri(Environment.CurrentDirectory + "/play.png"));
            else
                icon.Source = new BitmapImage(new Uri(Environment.CurrentDirectory + "/MemoReceive.png"));

            // Subscribers can read the row back from the sender's CommandParameter.
            button.CommandParameter = dataItem;
            // The handler is removed before being added, so a recycled cell raises ButtonClick
            // once per click.
            button.Click -= new RoutedEventHandler(button_Click);
            button.Click += new RoutedEventHandler(button_Click);

            return button;
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            OnClickRelease(sender, e);
        }

        private string GetVideoPath(string _Path,string VideoPath,string FullPath)
        {
            // Recursive calls pass a FullPath, which replaces this list with that directory's
            // subfolders.
            var dirList = Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory + "/" + _Path).ToList();
            if (FullPath.Trim() != "")
                dirList = Directory.GetDirectories(FullPath).ToList();

            foreach (var item in dirList)
            {
                var directory = new System.IO.DirectoryInfo(item);
                var file = directory.GetFiles().OrderByDescending(o => o.CreationTime).ToList();
                foreach (var item1 in file)
                {
                    var fao = item1.Name;

                    // The match is by substring, and the returned path joins the directory with
                    // the search text, not the file's name: "clip01" matching "clip01.mp4" in
                    // "Video/A" gives "Video/A/clip01", which File.Exists may reject. An empty
                    // search text matches any file.
                    if (fao.Contains(VideoPath))
                        return item + "/" + VideoPath;
                }
                // Descends depth first into this directory's subfolders before moving on to the
                // next sibling.
                VideoPath = GetVideoPath(_Path, VideoPath, item);
            }

            // With no match, the search text comes back unchanged, so File.Exists treats it as
            // relative to the current directory.
            return VideoPath;
        }
    }

    public class MyButton1 : Telerik.Windows.Controls.GridViewColumn
    {
        public delegate void OnClick(object o, RoutedEventArgs e);
        public event OnClick ButtonClick;

        void OnClickRelease(object o, RoutedEventArgs e)
        {
            if (ButtonClick != null)
                this.ButtonClick(o, e);
        }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            // Same reuse of a recycled cell's button as in MyPlayButton.
            Button button = cell.Content as Button;
            if (button == null)
            {
                button = new Button();
                button.Content = "Detail Result";
                button.Background = new SolidColorBrush(Colors.LightGreen);
                button.Foreground = new SolidColorBrush(Colors.DarkCyan);
                button.VerticalAlignment = VerticalAlignment.Center;
                button.HorizontalAlignment = HorizontalAlignment.Center;
                button.Margin = new Thickness(5);
            }

            button.CommandParameter = dataItem;
            button.Click -= new RoutedEventHandler(button1_Click);
            button.Click += new RoutedEventHandler(button1_Click);

            return button;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            OnClickRelease(sender, e);
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            OnClickRelease(sender, e);
        }
    }
}
