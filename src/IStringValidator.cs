/// <summary>
/// Declares a check that takes a string and reports whether it passes.
/// </summary>
public interface IStringValidator { 
	bool Validate(string s);
}
