/*
 * Builds preview images for the items of a StructuredListView on a background thread and writes
 * the resulting text and image index back into the list. StartAfterRebuildListView starts a worker
 * that runs ExtractImages, which walks the items by index; every read or write of the list goes
 * through an Invoke helper, so the control itself is only touched on the UI thread. For each item
 * whose ImageIndex is negative, ExtractItemImage picks preview info, makes a thumbnail or icon,
 * adds it to the list's image list and sets the item text and index. The volatile stopRequested
 * flag is checked between steps: StopWorkerThread sets it, waits up to a second and then aborts
 * the worker. Callers should call InitializeBeforeRebuildListView before rebuilding the list and
 * StartAfterRebuildListView after it; Dispose stops the worker before releasing the pill brush.
 */
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Drawing;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyGUI.Controls.Private
{
    /// <summary>
    /// 在后台线程中为StructuredListView的各项生成预览图像，
    /// 并更新列表内的图像索引编号
    /// </summary>
    class ImageExtractor : IDisposable
    {

        #region Private Types

        /// <summary>
        /// These delegate types let the Invoke helpers wrap list view methods, so that
        /// Control.Invoke can run them on the UI thread.
        /// </summary>
        private delegate void OperationMethod();
        private delegate int FuncGetItemCount();
        private delegate StructuredListViewItem FuncGetItem(int index);
        private delegate void UpdatePreview(int index, string text, int imageIndex);
        private delegate int AddPreview(System.Drawing.Image image, bool largeItems);
        private delegate string CreateRoundIconImage(string lowerCaseFileName);

        #endregion

        #region Private Fields ([PrefixLetter]Name)

        ///是否请求线程停止
        private volatile bool stopRequested;

        ///线程终止时等待的时间
        private const int ThreadJoinTimeout = 1000;

        /// UI线程的父结构视图的引用

        private readonly StructuredListView parentListView;

        ///用于生成预览的后台线程
        private Thread workerThread;

        ///药丸背景
        private System.Drawing.Image pillImage;

        ///药丸的笔刷
        private System.Drawing.TextureBrush pillBrush;

        ///是否已经被释放
        private bool disposed;
        #endregion

        #region Contructors
        /// <summary>
        ///  ImageExtractor 传递过来的列表控件，从中取出优化图片，
        /// </summary>
        /// <param name="parentStructuredListView">The parent structuredlistview control.</param>
        public ImageExtractor(StructuredListView parentStructuredListView)
        {
            // The pill image is the first image of the large image list, if there is one;
            // otherwise pillBrush stays null and no pill is ever drawn.
            parentListView = parentStructuredListView;
            if (parentStructuredListView.LargeImageList != null && parentStructuredListView.LargeImageList.Images.Count >= 1)
            {
                pillImage = parentStructuredListView.LargeImageList.Images[0];
                // The texture brush tiles pillImage; ExtractItemImage uses it to paint the pill
                // over large thumbnails of items that have children.
                pillBrush = new System.Drawing.TextureBrush(pillImage);///画刷
            }
        }
        #endregion

        #region Private Method Members

        private void Dispose(bool disposing)///释放时，就要释放画刷和背景
        {
            // disposed is set even when disposing is false, so a second call to Dispose releases
            // nothing more.
            if (!disposed)
            {
                if (disposing)
                {
                    pillImage = null;
                    if (pillBrush != null)
                    {
                        pillBrush.Dispose();
                        pillBrush = null;
                    }
                }
            }
            disposed = true;///标记为已释放
        }
        #endregion
        #region Public Method Members

        public void Dispose()
        {
            // The worker is stopped first because ExtractItemImage draws with pillBrush; disposing
            // the brush while the worker still runs could leave it drawing with a disposed brush.
            StopWorkerThread();
            Dispose(true);
        }
        ///<summary>
        /// 重建列表前停止正在运行的线程
        /// </summary>
        public void InitializeBeforeRebuildListView()
        {
            StopWorkerThread();
        }
        ///<summary>
        /// 重新实例化线程
        /// </summary>
        public void StartAfterRebuildListView()
        {
            // The flag must be cleared before the new thread starts, or the worker would see the
            // old stop request and exit at its first check. A previous worker is expected to have
            // been stopped by InitializeBeforeRebuildListView.
            stopRequested = false;
            // The worker takes the application culture and the caller's UI culture, so text it
            // formats matches the UI thread.
            workerThread = new Thread(ExtractImages)
            {
                CurrentCulture = System.Windows.Forms.Application.CurrentCulture,
                CurrentUICulture = Thread.CurrentThread.CurrentUICulture
            };
            workerThread.Start();
        }
        #endregion
        ///<summary>
        /// 线程执行方法：逐项创建预览所需要的图片，
        /// 在UI线程执行图片赋值
        /// </summary>
        private void ExtractImages()
        {
            if (parentListView == null)
            {
                return;
            }
            try
            {
                // The count is read once, so items added after the walk starts are not visited.
                int iResults = InvokeGetItemCount();
                for (int i = 0; i < iResults; ++i)
                {
                    // Stop is checked before and after each cross-thread read, so a stop request
                    // ends the walk at the next step instead of after the item.
                    if (IsStopRequested())///停止的时候， 防止UI线程改变list值
                        break;
                    StructuredListViewItem structuredListViewItem = InvokeGetItem(i);
                    if (structuredListViewItem == null)
                    {
                        continue;//跳过本次循环所有代码

                    }
                    if (IsStopRequested())
                        break;
                    try
                    {
                        // Only items without an image index are processed; items already handled
                        // keep theirs.
                        if (structuredListViewItem.ImageIndex < 0)
                        {
                            ExtractItemImage(structuredListViewItem, i);
                        }
                    }
                    catch //Here may throw some exception, so use try-catch.
                    {
                        // An exception for one item skips that item and its refresh; the walk goes
                        // on with the next index.
                        continue;
                    }
                    if (IsStopRequested())///停止的时候， 判断一下
                    {
                        break;
                    }
                    // The list is refreshed after each item, so previews appear one by one.
                    InvokeRefresh();//刷新图片 

                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                // Other exceptions end the walk and are logged.
                Logging.Log(this, ex);
            }
        }
        private bool IsStopRequested()
        {
            return stopRequested;
        }
        private void StopWorkerThread()///请求线程停止，超时后强制终止
        {
            if (workerThread != null && workerThread.IsAlive)
            {
                stopRequested = true;
                // Waits up to ThreadJoinTimeout (1000 ms) for the worker to notice the flag before
                // aborting it.
                workerThread.Join(ThreadJoinTimeout);
                if (workerThread.IsAlive)
                    workerThread.Abort();
                workerThread = null;
            }
        }
        private void ExtractItemImage(StructuredListViewItem _item, int _index)
        {
            // Level-up items get the text ".." and image index 1, with no preview lookup.
            if (_item.IsLevelUp)
            {
                InvokeUpdatePreview(_index, "..", 1);///序列，名称，file类型
                return;
            }

            // An item with no preview file is left unchanged.
            if (string.IsNullOrEmpty(_item.PreviewFile))
                return;//当这个文件名为""时

            // Example: with ItemData null and PreviewFile "C:\data\Report.path", the text is
            // "Report".
            string itemText = _item.ItemData != null ? _item.ItemData.ToString() : Path.GetFileNameWithoutExtension(_item.PreviewFile);//表格默认展示值
            int imageIndex = (_item.HasChildren ? 0 : 2);///目录还是文本
            if (IsStopRequested())
                return;


            PreviewInfo previewInfo = null;//预览文件
            // Lower-casing makes the extension checks match any case, so "A.PATH" is treated like
            // "a.path".
            string lowerCaseFileName = _item.PreviewFile.ToLower();


            // ".path" and ".dir" files have their own preview builders; when these return null the
            // item gets its default text and index and the method ends.
            if (lowerCaseFileName.EndsWith(".path"))
            {
                previewInfo = PathFile.CreatePreviewInfo(_item.PreviewFile);
                if (previewInfo == null)
                {
                    InvokeUpdatePreview(_index, itemText, imageIndex);
                    return;
                }
            }
            else if (lowerCaseFileName.EndsWith(".dir"))
            {
                previewInfo = DirFile.CreatePreviewInfo(_item.PreviewFile);
                if (previewInfo == null)
                {
                    InvokeUpdatePreview(_index, itemText, imageIndex);
                    return;
                }
            }
            if (IsStopRequested())
                return;

            ILoaderPreviewProvider previewProvider = null;///未知文件

            if (previewInfo == null)//通用的文件
            {
                // For other files the loader is found by extension; imageIndex becomes 3 when a
                // loader exists and 2 when none does. When the loader gives no preview info,
                // previewInfo stays null and the item is not updated at all.
                ILoader loader = IOManager.FindLoaderByExtension(lowerCaseFileName);
                imageIndex = (loader != null ? 3 : 2);
                if (IsStopRequested())
                    return;
                previewProvider = loader as ILoaderPreviewProvider;
                if (previewProvider != null)
                {
                    previewInfo = previewProvider.CreatePreviewInfo(lowerCaseFileName);
                }
            }


            // From here previewInfo is non-null, and the finally block below disposes it on every
            // path, including the early returns inside the try.
            if (previewInfo != null)///其他类型的文件方法,比如文件夹
            {
                ///pm三个值赋值
                _item.PreviewDescription = previewInfo.Description;
                _item.PreviewName = previewInfo.Name;
                _item.PreviewProvider = previewProvider;
                if (string.IsNullOrEmpty(itemText))//显示到table的主标题
                    itemText = previewInfo.Name;

                bool isLargeItems = parentListView.ViewType == StructuredViewType.LargeItems;
                int width;
                int height;
                System.Drawing.Image previewImage;
                System.Drawing.Graphics graphics;//创建画笔
                try//在方法的事后做处理的时候利用try
                {
                    if (IsStopRequested())
                        return;

                    // A thumbnail is made only when the preview image exists and has a positive
                    // height; otherwise imageIndex keeps its default.
                    if (previewInfo.Image != null && previewInfo.Image.Height > 0)
                    {
                        // Thumbnails are 48x48 in the large-items view and 24x24 otherwise.
                        width = isLargeItems ? 48 : 24;
                        height = isLargeItems ? 48 : 24;
                        /////从文件夹得到图片
                        previewImage = previewInfo.Image.GetThumbnailImage(width, height, new System.Drawing.Image.GetThumbnailImageAbort(DummyCallback), IntPtr.Zero);
                        if (IsStopRequested())
                        {
                            // The thumbnail is disposed before returning on a stop, since nothing
                            // else holds it yet.
                            previewImage.Dispose();
                            return;
                        }

                        if (isLargeItems && _item.HasChildren && pillBrush != null)///特大图而且有儿子，加个药丸底图
                        {
                            graphics = System.Drawing.Graphics.FromImage(previewImage);
                            // The pill is painted at the bottom-left corner. Example: a 48x48
                            // thumbnail and a 48x12 pill image give a rectangle at y = 36, 48 wide
                            // and 12 high.
                            graphics.FillRectangle(pillBrush, 0, height - pillImage.Height, pillImage.Width, pillImage.Height);
                            ///底图随着height变化而变化
                            graphics.Dispose();
                        }
                        if (IsStopRequested())
                        {
                            previewImage.Dispose();
                            return;
                        }
                        // The same image object is kept on the item and handed to the image list;
                        // the returned index replaces the default.
                        _item.PreviewImage = previewImage;
                        ///预览图片赋值给了item
                        imageIndex = InvokeAddPreview(previewImage, isLargeItems);
                        ///传入图片，返回预览图的图像索引

                    }
                }
                catch (Exception ex)
                {
                    // A failure while making the thumbnail is logged, and the method goes on with
                    // the default imageIndex, so the icon fallback below can still apply.
                    Logging.Log(this, ex);
                }///最终try完毕的方法
                finally
                {
                    previewInfo.Dispose();///关闭图片流！！！
                }
                // When the index is still 2 or 3, for instance because no thumbnail was made, a
                // file icon of the matching size from IconUtils is added to the image list
                // instead.
                if (imageIndex == 2 || imageIndex == 3)
                {
                    if (IsStopRequested())
                        return;

                    System.Drawing.Image bitmap = IconUtils.GetFileIconImage(_item.PreviewFile, isLargeItems ? IconUtils.IconSize.Large : IconUtils.IconSize.Small);

                    if (bitmap != null)
                    {
                        if (IsStopRequested())
                        {
                            bitmap.Dispose();
                            return;
                        }
                        imageIndex = InvokeAddPreview(bitmap, isLargeItems);
                    }
                }
                // The text and index are written back on the UI thread once both are final.
                InvokeUpdatePreview(_index, itemText, imageIndex);
            }///if判断if的分支
        }
        private void InvokeRefresh()
        {
            // Control.Invoke runs the call on the UI thread and blocks until it returns; the same
            // pattern is used in every helper below.
            if (parentListView.InvokeRequired)///非UI线程时通过Invoke调用：
            {
                ////其他线程无法访问非本线程创建的控件，因此交给UI线程执行
                parentListView.Invoke(new OperationMethod(parentListView.Refresh));
                return;
            }
            ///在UI线程就自己运行
            parentListView.Refresh();///刷新
        }
        private int InvokeGetItemCount()
        {
            if (parentListView.InvokeRequired)
            {
                // Invoke returns object, so the count is unboxed back to int.
                return (int)parentListView.Invoke(new FuncGetItemCount(parentListView.InternalGetListViewItemCount));//item集合
            }
            return parentListView.InternalGetListViewItemCount();
        }
        private StructuredListViewItem InvokeGetItem(int _index)
        {
            if (parentListView.InvokeRequired)
            {
                // The item is read on the UI thread and cast back; a value that is not a
                // StructuredListViewItem becomes null, which ExtractImages skips.
                return parentListView.Invoke(new FuncGetItem(parentListView.InternalGetListViewItem), _index) as StructuredListViewItem;//返回值是item类型
            }
            return parentListView.InternalGetListViewItem(_index);
        }
        private void InvokeUpdatePreview(int _index, string _text, int _imageIndex)///保证UI线程安全
        {
            if (parentListView.InvokeRequired)
            {
                parentListView.Invoke(new UpdatePreview(parentListView.InternalSetListViewItem), _index, _text, _imageIndex);
                return;
            }
            parentListView.InternalSetListViewItem(_index, _text, _imageIndex);
        }
        private int InvokeAddPreview(System.Drawing.Image image, bool largeItems)
        {
            if (parentListView.InvokeRequired)
            {
                // The returned image list index is what the item will use.
                return (int)parentListView.Invoke(new AddPreview(parentListView.InternalAddImageToImageList), image, largeItems);
            }
            return parentListView.InternalAddImageToImageList(image, largeItems);
        }
        /// <summary>
        /// GetThumbnailImage takes an abort callback; returning false means it never cancels.
        /// </summary>
        private static bool DummyCallback()
        {
            return false;
        }
    }
}
