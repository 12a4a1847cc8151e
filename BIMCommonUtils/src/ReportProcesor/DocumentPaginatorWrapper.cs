using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Globalization;



namespace BIMCommonUtils.ReportProcesor
{
  public  class DocumentPaginatorWrapper : DocumentPaginator
  {
    private Size m_PageSize;
    private Size m_Margin;
    private DocumentPaginator m_Paginator;
    private Typeface m_PageNumberTypeface;

    #region Constructor
    // Customize the DocumentPageView footer.
    public DocumentPaginatorWrapper(DocumentPaginator paginator, Size pageSize,
                                    Size margin)
    {
      // Change the PageSize and margins of the inner paginator 
      // to produce the appropriate layout.
      m_Paginator = paginator;
      this.m_PageSize = pageSize;
      // The inner paginator lays out only the area inside the margins on both sides, e.g. an
      // 816x1056 page with 48x48 margins gives 720x960.
      m_Paginator.PageSize = new Size(this.m_PageSize.Width - margin.Width * 2,
                                     this.m_PageSize.Height - margin.Height * 2);
      m_Margin = margin;
     

    }
    #endregion Constructor

    #region Private Method
    Rect Move(Rect rect)
    {
      Rect newRect;

      if (rect.IsEmpty)
      {
        return rect;
      }
      else
      {
        newRect = new Rect(
            rect.Left + m_Margin.Width,
            rect.Top + m_Margin.Height,
            rect.Width,
            rect.Height);
      }
      return newRect;
    }
    #endregion Private Method

    #region Method Override
    public override DocumentPage GetPage(int pageNumber)
    {
      DocumentPage page = m_Paginator.GetPage(pageNumber);
      if (page.Visual == null)
          return null;

      // Create a wrapper visual for transformation and add extras
      ContainerVisual newpage = new ContainerVisual();

      // Create a drawing for the footer.
      DrawingVisual footer = new DrawingVisual();
      using (DrawingContext dc = footer.RenderOpen())
      {
        // Created once, then reused for later pages.
        if (m_PageNumberTypeface == null)
        {
            m_PageNumberTypeface = new Typeface("Verdana");
        }

        // Customize the page number.
        FormattedText pageNumberText = new FormattedText(
            "圖頭：" + (pageNumber + 1),
             CultureInfo.CurrentCulture,
             FlowDirection.LeftToRight,
             m_PageNumberTypeface,
             14,
             Brushes.Black);
        // The text's top is at the content box's bottom edge, so the number sits just below the
        // content.
        dc.DrawText(pageNumberText, new Point(
            page.ContentBox.BottomRight.X - 20,
            page.ContentBox.BottomRight.Y));
      }

      // Create a white background behind the content.
      DrawingVisual background = new DrawingVisual();
      using (DrawingContext dc = background.RenderOpen())
      {
        dc.DrawRectangle(new SolidColorBrush(Color.FromArgb(255, 255, 255, 255)), null,
           page.ContentBox);
      }
      // Children render in order, so the background goes first to sit under the content.
      newpage.Children.Add(background);

      // Scaling by 0.95 and offsetting by 0.025 of the content box on each axis keeps the content
      // centred: a 720-wide box shrinks to 684 and starts at 18, leaving 18 on each side.
      ContainerVisual target = new ContainerVisual();
      target.Children.Add(page.Visual);

      // Apply a scale transformation to shrink the
      // target content if it exceeds the margins.
      target.Transform = new MatrixTransform(0.95, 0, 0, 0.95,
              0.025 * page.ContentBox.Width, 0.025 * page.ContentBox.Height);

      // Add all composite visuals to our composite page.
      newpage.Children.Add(target);
      newpage.Children.Add(footer);

      // Shifts the background, content and footer together by the margin, into the printable area.
      newpage.Transform = new TranslateTransform(m_Margin.Width, m_Margin.Height);

      // Return the modified composite page.
      return new DocumentPage(newpage, m_PageSize, Move(page.BleedBox), Move(page.ContentBox));
    }
    public override bool IsPageCountValid
    {
      get { return m_Paginator.IsPageCountValid; }
    }
    public override int PageCount
    {
      get { return m_Paginator.PageCount;  }
    }
    /// <summary>
    /// Reads and writes the inner paginator's size, which excludes the margins.
    /// </summary>
    public override Size PageSize
    {
      get { return m_Paginator.PageSize; }
      set { m_Paginator.PageSize = value; }
    }
    public override IDocumentPaginatorSource Source
    {
      get { return m_Paginator.Source; }
    }
    #endregion Method Override
  }
}
