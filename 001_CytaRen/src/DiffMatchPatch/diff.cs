using System;

namespace DiffMatchPatch
{
	public class Diff
  {
    public Operation operation;
    // One of: INSERT, DELETE or EQUAL.
    public string text;
    // The text associated with this diff operation.
    /// <summary>
    /// Constructor.  Initializes the diff with the provided values.
    /// </summary>
    /// <param name="operation">One of INSERT, DELETE or EQUAL.</param>
    /// <param name="text">The text being applied.</param>
    public Diff(Operation operation, string text)
    {
      // Construct a diff with the specified operation and text.
      this.operation = operation;
      this.text = text;
    }

    /// <summary>
    /// Display a human-readable version of this Diff.
    /// </summary>
    /// <returns>text version</returns>
    public override string ToString()
    {
      // Newlines are shown as the pilcrow so each diff prints on one line.
      string prettyText = this.text.Replace('\n', '\u00b6');
      return "Diff(" + this.operation + ",\"" + prettyText + "\")";
    }

    /// <summary>
    /// Is this Diff equivalent to another Diff?
    /// </summary>
    /// <param name="obj">Another Diff to compare against.</param>
    /// <returns>true or false.</returns>
    public override bool Equals(object obj)
    {
      // If parameter is null return false.
      if (obj == null)
      {
        return false;
      }

      // If parameter cannot be cast to Diff return false.
      Diff p = obj as Diff;
      if ((object)p == null)
      {
        return false;
      }

      // Return true if the fields match.
      return p.operation == this.operation && p.text == this.text;
    }

    /// <summary>
    /// Is this Diff equivalent to another Diff?
    /// </summary>
    /// <param name="obj">Another Diff to compare against.</param>
    /// <returns>true or false.</returns>
    public bool Equals(Diff obj)
    {
      // If parameter is null return false.
      if ((object)obj == null)
      {
        return false;
      }

      // Return true if the fields match.
      return obj.operation == this.operation && obj.text == this.text;
    }

    /// <summary>
    /// Built from the same two fields Equals compares, so equal diffs hash alike.
    /// </summary>
    public override int GetHashCode()
    {
      return text.GetHashCode() ^ operation.GetHashCode();
    }
  }



}
