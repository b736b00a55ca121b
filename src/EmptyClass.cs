/// <summary>
/// Declares an internal class that has no members.
/// </summary>
internal class EmptyClass
{
}
