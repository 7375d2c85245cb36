/*
 * A RichTextBox subclass whose key-down preview and text-input overrides have empty bodies, so the
 * class adds no typing behavior of its own. It also stores a processing flag, saves the whole
 * document as RTF, and offers a static helper that turns a character offset into a TextPointer.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using lorlavan.src.Engine;
using lorlavan.src;
using lorlavan.src.Controls;

namespace lorlavan {
	/// <summary>
	/// Interaction logic for CRichTextBox.xaml
	/// </summary>
	public partial class CRichTextBox : RichTextBox {
		bool mProcessing;

		public CRichTextBox() {         
            this.InitializeComponent();
		}

		/// <summary>
		/// The override neither calls the base implementation nor reads e, which is what lets Fire
		/// pass null.
		/// </summary>
		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{

		}

		public void SetProcessing(Boolean processing) {
			this.mProcessing = processing;
		}

		/// <summary>
		/// Calls the key-down override directly with null arguments; with the empty override this
		/// has no further effect.
		/// </summary>
		public void Fire() {
			OnPreviewKeyDown(null);
		}

		protected override void OnTextInput(TextCompositionEventArgs e) {

		}

		/// <summary>
		/// Leaves Handled false and skips the base call, so the context menu opening is not marked
		/// as handled here.
		/// </summary>
		protected override void OnContextMenuOpening(ContextMenuEventArgs e) {
			e.Handled = false;  
		}

		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e) {
			int Line = GetCaretLine();
			base.OnPreviewMouseLeftButtonDown(e);

		}

		private int GetCaretLine() {
			return 0;
		}

		public void Save() {
			TextRange range;
			FileStream fStream;
			range = new TextRange(this.Document.ContentStart, Document.ContentEnd);
			// FileMode.Create creates the file at this path or truncates an existing one, and the
			// range from ContentStart to ContentEnd is written into it as RTF.
			fStream = new FileStream(@"/text.rtf", FileMode.Create);
			{
				range.Save(fStream, DataFormats.Rtf);
				fStream.Close();
			}
		}

		/// <summary>
		/// An offset of 0 returns startPointer itself. For a negative offset, navigator is walked
		/// back to the document start; for a positive one, it is walked forward from startPointer
		/// to the end. Navigator is the fallback when GetPositionAtOffset returns null.
		/// </summary>
		public static TextPointer GetPointerFromCharOffset(int charOffset, TextPointer startPointer, FlowDocument document) {
			TextPointer navigator = null;

			if (charOffset < 0) {
				navigator = document.ContentStart;
				while (navigator.GetPointerContext(LogicalDirection.Backward) != TextPointerContext.None) {
					navigator = navigator.GetNextContextPosition(LogicalDirection.Backward);
				}
			} 
			else
				if (charOffset> 0) {
					navigator = startPointer;
					while (navigator.GetPointerContext(LogicalDirection.Forward) != TextPointerContext.None) {
						navigator = navigator.GetNextContextPosition(LogicalDirection.Forward);
					}
				} 
				else
					return startPointer;

			// Moves by the offset; an offset past the content gives the content's end, a negative
			// offset before the content its start.
			return startPointer.GetPositionAtOffset(charOffset, LogicalDirection.Forward) ?? navigator;
		}

	}


}
