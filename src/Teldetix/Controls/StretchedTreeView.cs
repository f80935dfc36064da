/*
 * A TreeView that stretches each item's content across the row and turns off its own scrolling, so
 * mouse-wheel input goes to the control that holds the tree. Each time the item container style
 * changes, a Loaded handler for TreeViewItem is added to that style and the tree's
 * PreviewMouseWheel is hooked. When an item loads, the layout changes are applied at once, or on
 * the first layout pass after the item's template has built its visual children. The wheel handler
 * swallows the preview event and raises a fresh MouseWheel event on the tree's logical parent.
 */
using Teldetix.Wpf;
using System;

namespace Teldetix.Controls
{
    public class StretchedTreeView:System.Windows.Controls.TreeView
    {
        protected override void OnItemContainerStyleChanged(System.Windows.Style oldItemContainerStyle, System.Windows.Style newItemContainerStyle)
        {
            base.OnItemContainerStyleChanged(oldItemContainerStyle, newItemContainerStyle);
            // A cleared style takes no setter. A sealed one cannot take it, so an open style based on
            // it is set instead, and this runs again for that one.
            if (newItemContainerStyle == null)
                return;
            if (newItemContainerStyle.IsSealed)
            {
                SetCurrentValue(ItemContainerStyleProperty, new System.Windows.Style(newItemContainerStyle.TargetType, newItemContainerStyle));
                return;
            }
            // Every item container that uses this style then runs TreeViewItem_Loaded when it
            // loads.
            newItemContainerStyle.Setters.Add(new System.Windows.EventSetter(System.Windows.Controls.TreeViewItem.LoadedEvent, new System.Windows.RoutedEventHandler(TreeViewItem_Loaded)));
            // Subscribed once, however often the style changes.
            this.PreviewMouseWheel -= TreeView_PreviewMouseWheel;
            this.PreviewMouseWheel += TreeView_PreviewMouseWheel;
        }
        private void TreeViewItem_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            AddIn.ExecSafe(() =>
            {
                var item = (System.Windows.Controls.TreeViewItem)sender;
                if (item == null) return;
                //スタイル
                System.Action setItemProperties = () =>
                {
                    System.Windows.Controls.ContentPresenter cp = item.FindVisualChild<System.Windows.Controls.ContentPresenter>();
                    cp.HorizontalAlignment=System.Windows.HorizontalAlignment.Stretch;
                    // Spanning two columns of the item template's grid lets the header border
                    // reach into the column to its right, so the stretched content has that width.
                    System.Windows.Controls.Border bd = item.FindVisualChild<System.Windows.Controls.Border>("Bd");
                    bd.SetValue(System.Windows.Controls.Grid.ColumnSpanProperty, 2);
                    // The ScrollViewer is found from the tree, not the item, and is set again for
                    // every item that loads.
                    var sv = this.FindVisualChild<System.Windows.Controls.ScrollViewer>();
                    if (sv != null)
                    {
                        // With horizontal scrolling disabled, content width is held to the
                        // viewport, which is what lets Stretch fill the visible row. With vertical
                        // scrolling disabled, the tree does not take wheel scrolling for itself.
                        sv.CanContentScroll = false;
                        sv.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
                        sv.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
                    }
                };
                // No visual children means the template has not been applied, so the named parts
                // cannot be found yet.
                if (System.Windows.Media.VisualTreeHelper.GetChildrenCount(item) > 0)
                {
                    setItemProperties();
                }
                else
                {
                    //項目の子コレクションが生成されると発生する
                    //presenterを取得、テンプレートが適用されタブランが作成された後に,スタイルを変更。タイミングがシビア
                    EventHandler method = null;
                    // The handler is declared first so it can unsubscribe itself. It runs
                    // setItemProperties only once, on the first layout pass that finds children.
                    method = (sender1, e1) =>
                    {
                        if (System.Windows.Media.VisualTreeHelper.GetChildrenCount(item) > 0)
                        {
                            item.LayoutUpdated -= method;
                            setItemProperties();
                        }
                    };
                    item.LayoutUpdated += method;
                }
            });

        }
        /// <summary>オリジナルの右側で推論してコントローラしているため、スクロールバーが表示されておらず、何もイベントが発生しないので,横方向にのほうのコントロールにハンドルするイベント発生を伝播させる</summary>
        private void TreeView_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            AddIn.ExecSafe(() =>
            {
                //大もとのイベントが起こったオブジェクト
                System.Windows.IInputElement source = System.Windows.Input.Mouse.DirectlyOver;
                System.Windows.DependencyObject source_DependencyObject = source as System.Windows.DependencyObject;
                if (source_DependencyObject != null)
                {
                    // A wheel over any scroll bar is left to that scroll bar.
                    if (source_DependencyObject.FindParent<System.Windows.Controls.Primitives.ScrollBar>() != null)
                        return;
                    System.Windows.Controls.TextBox sourceTextBox = source_DependencyObject.FindParent<System.Windows.Controls.TextBox>();
                    // A focused text box that shows its own scroll bar keeps the wheel for its
                    // text.
                    if (sourceTextBox != null && sourceTextBox.IsKeyboardFocusWithin)
                    {
                        System.Windows.Controls.Primitives.ScrollBar sb = sourceTextBox.FindVisualChild<System.Windows.Controls.Primitives.ScrollBar>();
                        if (sb != null && sb.IsVisible)
                        {
                            return;
                        }
                    }
                }
                //本来はスクロールビューに伝播させるイベントを親のTreeViewへ伝播させるようにしたが、
                //うまく動かない。言い換えるとスクロールビュのイベントとしては見えないのでtreeviewで
                //処理されていない様子.ハックコードをここに記述して実装した
                if (!e.Handled)
                {
                    // Marking the preview handled stops the tree and its ScrollViewer from acting
                    // on this wheel turn.
                    e.Handled = true;
                    //MouseWheelEventHandlの場合かかり先がScrollViewerになっているので、MouseWheelを使用。
                    //横方向に一個上のコントロールでハンドルするイベントで,発火してくれる
                    var eventArg = new System.Windows.Input.MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                    eventArg.RoutedEvent = System.Windows.Controls.Control.MouseWheelEvent;
                    //送り元とする
                    eventArg.Source = sender;
                    // The sender is the tree itself, because only this instance subscribes the
                    // handler. If its logical parent is not a UIElement, the wheel is swallowed
                    // and nothing is raised.
                    var parent = (System.Windows.Controls.Control)sender;
                    (parent.Parent as System.Windows.UIElement)?.RaiseEvent(eventArg);
                }
            });
        }
    }
}
