/*
 * Holds a named axis with integer positive and negative values and writes them as one
 * semicolon-separated record, tagged with a class name that subclasses replace.
 */
using System;

[Serializable]
public class Axis
{
	public string name;

	public int positive;

	public int negative;

	protected string classname;

	public Axis()
	{
		classname = "Axis";
		name = string.Empty;
		positive = 0;
		negative = 0;
	}

	public virtual string Print()
	{
		return name + ";" + positive + ";" + negative;
	}

	public virtual string Class()
	{
		return classname;
	}
}
