namespace CommonControls.ScriptEngine
{
	/// <summary>
	/// Languages an expression can be written in.
	/// </summary>
	public enum CodeLanguage
	{
		CSharp,
		VBNet
	}

	/// <summary>
	/// Receives an expression and the source generated for it.
	/// </summary>
	public delegate void CodeOutputHandler(string code, string output);
}
