/*
 * The second half of GradientColor: its type converter, which shows a gradient as an expandable
 * group of its colours, offsets and fill direction in a property grid, and the description
 * attribute its properties carry.
 */
using System;
using System.ComponentModel;

namespace Renvaren.Drawing
{
	public partial class GradientColor
	{
		public class GradientColorConverter : ExpandableObjectConverter
		{
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	internal sealed class SRDescriptionAttribute : DescriptionAttribute
	{
		public SRDescriptionAttribute(string description)
			: base(description)
		{
		}
	}
}
