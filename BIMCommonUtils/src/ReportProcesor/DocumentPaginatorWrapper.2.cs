/*
 * Wraps another DocumentPaginator so that each page is shrunk, surrounded by a margin and stamped
 * with its page number. The constructor reduces the inner paginator's page size by the margins.
 * GetPage then builds a new visual around each inner page and moves that page's boxes by the
 * margin offset. Page count, validity and source are passed straight through to the inner
 * paginator.
 */
using System.Globalization;
using System.Runtime;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace BIMCommonUtils.ReportProcesor
{
    public class DocumentPaginatorWrapper : DocumentPaginator
    {
        private Size _pageSize;
        private Size _margin;

        private DocumentPaginator _docPaginator;
        private Typeface _typeface;



        public DocumentPaginatorWrapper(DocumentPaginator paginator, Size pageSize, Size margin)
        {
            _pageSize = pageSize;
            _margin = margin;
            _docPaginator = paginator;
            // The margin is subtracted on both sides of each axis: a 816x1056 page with a 48x48
            // margin gives the inner paginator 720x960.
            _docPaginator.PageSize = new Size((pageSize.Width - margin.Width * 2), (pageSize.Height - margin.Height * 2));
        }

        /// <summary>
        /// Rect.Empty has infinite, negative dimensions, so building a new Rect from it would
        /// throw; it is returned unchanged instead.
        /// </summary>
        private Rect Move(Rect rect)
        {
            if (rect.IsEmpty)
            {
                return rect;
            }
            else
            {
                return new Rect(rect.Left + _margin.Width, rect.Top + _margin.Height, rect.Width, rect.Height);
            }
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            DocumentPage originalPage = _docPaginator.GetPage(pageNumber);

            DocumentPage newPage = null;
            // When the inner page has no visual, the method returns null rather than a page.
            if (originalPage.Visual != null)
            {
                ContainerVisual currentPage = new ContainerVisual();

                DrawingVisual drawingVisual2 = new DrawingVisual();
                using (var drawingContext = drawingVisual2.RenderOpen())
                {
                    // The typeface is created once and reused for every later page.
                    if (_typeface == null)
                    {
                        _typeface = new Typeface("");
                    }
                    var ft = new FormattedText("" + (1 + pageNumber), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, _typeface, 14.0D, Brushes.Black);
                    // DrawText places the text's top-left corner at this point, so the number sits
                    // just below the content box's bottom edge, 20 units left of its right edge.
                    drawingContext.DrawText(ft, new System.Windows.Point(originalPage.ContentBox.BottomRight.X - 20, originalPage.ContentBox.BottomRight.Y));
                }

                DrawingVisual drawingVisual = new DrawingVisual();
                using (var drawingContext = drawingVisual.RenderOpen())
                {
                    drawingContext.DrawRectangle(new SolidColorBrush(Color.FromArgb(255, 255, 255, 255)), null, originalPage.ContentBox);
                }
                currentPage.Children.Add(drawingVisual);

                // Children render in the order added: white background, then scaled content, then
                // the page number on top.
                ContainerVisual pageContainer = new ContainerVisual();
                pageContainer.Children.Add(originalPage.Visual);
                // A 0.95 scale plus a 2.5% offset on each axis centres the content in its box
                // (0.025 + 0.95 + 0.025 = 1).
                pageContainer.Transform = new MatrixTransform(0.95, 0, 0, 0.95, 0.025 * originalPage.ContentBox.Width, 0.025 * originalPage.ContentBox.Height);

                currentPage.Children.Add(pageContainer);
                currentPage.Children.Add(drawingVisual2);
                currentPage.Transform = new TranslateTransform(_margin.Width, _margin.Height);

                newPage = new DocumentPage(currentPage, _pageSize, Move(originalPage.BleedBox), Move(originalPage.ContentBox));
            }
            return newPage;
        }

        public override bool IsPageCountValid
        {
            get
            {
                return _docPaginator.IsPageCountValid;
            }
        }

        public override int PageCount
        {
            get
            {
                return _docPaginator.PageCount;
            }
        }

        public override Size PageSize
        {
            get
            {
                return _docPaginator.PageSize;
            }
            set
            {
                // The value goes to the inner paginator as given, without subtracting the margins
                // as the constructor does.
                _docPaginator.PageSize = value;
            }
        }

        public override IDocumentPaginatorSource Source
        {
            get
            {
                return _docPaginator.Source;
            }
        }
    }
}
