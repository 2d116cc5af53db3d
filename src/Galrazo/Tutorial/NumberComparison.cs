/*
 * Six ways to compare two numbers, one per relational operator including not-equal.
 */
namespace Galrazo.Tutorial
{
	public enum NumberComparison
	{
		LessThan,
		GreaterThan,
		EqualTo,
		GreaterThanOrEqualTo,
		LessThanOrEqualTo,
		NotEqual
	}
}
