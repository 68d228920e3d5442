namespace L9Analysis {
	/// <summary>
	/// Block length .
	/// </summary>
	public enum OperatorsBlockLength {
		/// <summary>
		/// Counts the operators inside a block: none, exactly one, or more than one. NoOperators is
		/// the default value (0), so a block length that is never set reads as empty.
		/// </summary>
		NoOperators,
		SingleOperator,
		ManyOperators,
		/// <summary>
		/// The block runs to the end of the document.
		/// </summary>
		AllDocument,
	}

	/// <summary>
	/// Begin/End construction.
	/// </summary>
	public interface IBeginEndConstruction: IL9Construction {
		/// <summary>
		/// Operators length in block.
		/// </summary>
		/// <value>
		/// Block length.
		/// </value>
		OperatorsBlockLength BlockLength { get; }
		
		/// <summary>
		/// Checks if block ends by the construction provided.
		/// </summary>
		/// <param name="construction">
		/// Other block.
		/// </param>
		/// <returns>
		/// <code>true</code> if blocks are linked.
		/// </returns>
		bool EndsByConstruction(IBeginEndConstruction construction);
	}

	/// <summary>
	/// L9 construction.
	/// </summary>
	public interface IL9Construction {
		/// <summary>
		/// Location of the construction in the source code.
		/// </summary>
		CodeConstructionLocation RelativeLocation { get; set; }

		/// <summary>
		/// Location of the construction in the file
		/// </summary>
		/// <returns>
		/// Code construction location.
		/// </returns>
		/// <exception cref="System.InvalidOperationException">If code construction has a parent but does not have an absolute location.</exception>
		CodeConstructionLocation GetAbsoluteLocation();

		/// <summary>
		/// Nested constructions enumerator
		/// </summary>
		/// <value>
		/// Nested constructions enumerator.
		/// </value>
		System.Collections.Generic.IEnumerable<IL9Construction> NestedConstructions { get; }

		/// <summary>
		/// Parent code construction.
		/// (<code>null</code> if no parent available)
		/// </summary>
		IL9Construction Parent { get; set; }
	}
}
