using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Antlr.Runtime;

namespace L9Analysis
{
	/// <summary>
	/// Factory class
	/// Create CodeConstructionLocation objects.
	/// </summary>
	internal static class LocationFactory
	{
		/// <summary>
		/// Get beginning position of the token.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Method ArgumentNullException throws if token is null")]
		private static int GetBeginPosition(this IToken token)
		{
			// Only CommonToken carries StartIndex, so any other IToken, and also a null token, is
			// rejected with ArgumentException.
			var commonToken = token as CommonToken;
			if (commonToken == null) {
				throw new ArgumentException("Invalid token", "token");
			}
			
			return commonToken.StartIndex;
		}

		/// <summary>
		/// Get end position of the token.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Method ArgumentNullException throws if token is null")]
		private static int GetEndPosition(this IToken token)
		{
			var commonToken = token as CommonToken;
			if (commonToken == null) {
				throw new ArgumentException("Invalid token", "token");
			}

			//	some tokens can have special indexing
			if (commonToken.Type >= 0) {
				// End is one past the last character: StartIndex 10 with text "abc" gives 13.
				// Tokens with a negative type, such as end of file, have no text to measure, so
				// their end equals their start.
				return commonToken.StartIndex + commonToken.Text.Length;
			}

			return commonToken.StartIndex;
		}

		/// <summary>
		/// Create code construction location by current Antlr token.
		/// </summary>
		public static CodeConstructionLocation Create(IToken token)
		{
			//	first row only
			int len = 1;
			
			// Length covers only the token's first line: text "ab\ncd" gives 2. Negative-type
			// tokens get length 1.
			if (token.Type >= 0) {
				len = token.Text.IndexOf('\n');
				if (len < 0) {
					len = token.Text.Length;
				}
			}

			// ANTLR lines are 1-based and locations use 0-based lines; the location starts and
			// ends on the token's own line.
			return new CodeConstructionLocation(GetBeginPosition(token), len, token.Line-1, token.Line-1);
		}
		
		/// <summary>
		/// Create code construction location by bounds provided.
		/// </summary>
		public static CodeConstructionLocation Create(CodeConstructionLocation firstLocation, CodeConstructionLocation lastLocation)
		{
			// Length runs from the start of the first location to the end of the last: begin 5 and
			// end 20 give 15. It is negative if lastLocation ends before firstLocation begins.
			return new CodeConstructionLocation(firstLocation.BeginPosition,
			                                    lastLocation.EndPosition - firstLocation.BeginPosition,
			                                    firstLocation.FirstLine,
			                                    lastLocation.LastLine);
		}

		/// <summary>
		/// Convert absolute location to the relative one (based on <code>absoluteStartingPoint</code>)
		/// </summary>
		public static CodeConstructionLocation ToRelative(this CodeConstructionLocation source, CodeConstructionLocation absoluteStartingPoint)
		{
			return new CodeConstructionLocation(source.BeginPosition - absoluteStartingPoint.BeginPosition,
			                                    source.Length,
			                                    source.FirstLine - absoluteStartingPoint.FirstLine,
			                                    source.LastLine - absoluteStartingPoint.FirstLine);
		}
		
		/// <summary>
		/// Convert relative location (based on <code>absoluteStartingPoint</code>) to the absolute one
		/// </summary>
		public static CodeConstructionLocation ToAbsolute(this CodeConstructionLocation source, CodeConstructionLocation absoluteStartingPoint)
		{
			return new CodeConstructionLocation(source.BeginPosition + absoluteStartingPoint.BeginPosition,
			                                    source.Length,
			                                    source.FirstLine + absoluteStartingPoint.FirstLine,
			                                    source.LastLine + absoluteStartingPoint.FirstLine);
		}
		
		/// <summary>
		/// Get compound location by all location objects possible provided.
		/// </summary>
		private static CodeConstructionLocation? GetCollectionLocation(IEnumerable locationObjects)
		{
			// Start from the extremes so the first location found replaces every bound.
			var starting = Int32.MaxValue;
			var firstLine = Int32.MaxValue;
			var ending = Int32.MinValue;
			var lastLine = Int32.MinValue;
			
			foreach (var location in locationObjects) {
				// Nested collections are measured recursively; null entries and objects of unknown
				// type give no location and are skipped.
				var loc = GetLocation(location);
				if (loc.HasValue) {
					//	extend starting point
					if (loc.Value.BeginPosition < starting) {
						starting = loc.Value.BeginPosition;
					}

					if (loc.Value.FirstLine < firstLine) {
						firstLine = loc.Value.FirstLine;
					}
					
					//	extending ending point
					if (loc.Value.EndPosition > ending) {
						ending = loc.Value.EndPosition;
					}

					if (loc.Value.LastLine > lastLine) {
						lastLine = loc.Value.LastLine;
					}
				}
			}
			
			// Ending stays at Int32.MinValue only when no entry had a location.
			if (ending < 0) {
				//	means nothing processed
				return null;
			}
			
			return new CodeConstructionLocation(starting, ending - starting, firstLine, lastLine);      
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Method throws NotSupportedException for unknown types of objects")]
		private static CodeConstructionLocation? GetLocation(object locationObject)
		{
			// Null and unrecognised objects yield null rather than an exception, which lets
			// callers pass optional parts such as a missing end token.
			var asAntlrToken = locationObject as IToken;
			if (asAntlrToken != null) {
				return Create(asAntlrToken);
			}
			
			var asCodeConstruction = locationObject as IL9Construction;
			if (asCodeConstruction != null) {
				// A construction with no parent yet reports its relative location, which equals
				// its absolute one.
				return asCodeConstruction.GetAbsoluteLocation();
			}
			
			var asCollection = locationObject as IEnumerable;
			if (asCollection != null) {
				return GetCollectionLocation(asCollection);
			}
			
			return locationObject as CodeConstructionLocation?;
		}
		
		/// <summary>
		/// Create code construction location by parameters provided.
		/// </summary>
		public static CodeConstructionLocation Create(params object[] locationObjects)
		{
			//	getting begining
			var result = GetCollectionLocation(locationObjects);
			
			// Thrown when no argument had a location, for example when every argument is null.
			if (result == null) {
				throw new ArgumentException("No correct location objects", "locationObjects");
			}
			
			return result.Value;
		}
	}
}
