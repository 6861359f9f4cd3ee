/*
 * Helpers that rewrite a builder's text in place and cut text at its first keywords delimiter.
 */
using System.Text;
using System.Collections.Generic;

namespace DxlMailExtraction
{
	internal partial class DxlBodyExtractor
	{
		private string ReplaceIn(StringBuilder builder, string oldValue, string newValue) {
			builder.Replace(oldValue, newValue);
			return builder.ToString();
		}

		public string FirstSegment(string text) {
			try {
				if (!string.IsNullOrEmpty(text)) {
					// Empty pieces are dropped, so leading delimiters are skipped; text made only
					// of delimiters gives no parts, and the caught exception returns the input
					// unchanged.
					string[] parts = (text).Split(keywords, System.StringSplitOptions.RemoveEmptyEntries);
					text = parts[0];
				}
			} catch {
			}
			return text;
		}
	}
}
