/*
 * Compares two properties and records the outcome together with both sides' values as strings.
 * CompareWith dispatches on the left value: null goes to CompareNullWith, an IList to
 * CompareWithArrayProperty, and anything else to CompareWithSingleProperty. The reverse flag is
 * carried into each result and is flipped when CompareNullWith swaps the sides.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using SelsaRen.Common.SsisLoader;

namespace SelsaRen.Common.SsisCompareEngine
{
	public static class PropertyEx
	{
		// compare properies
		internal static PropertyComparisonResult CompareWith(this Property me, Property prop, bool reverseComparison)
		{
			if (me.Value == null)
			{
				return CompareNullWith(me, prop, reverseComparison);
			}
			else
			{
				if (me.Value is IList)
				{
					return CompareWithArrayProperty(me, prop, reverseComparison);
				}
				else
				{
					return CompareWithSingleProperty(me, prop, reverseComparison);
				}
			}
		}

		internal static PropertyComparisonResult CompareNullWith(this Property me, Property prop, bool reverseComparison)
		{
			// no property avaliable 
			if (prop == null)
			{
				return new PropertyComparisonResult(ComparisonStatus.LeftOnly, reverseComparison, me.Name, me.Type);
			}

			// prop.Value != null
			if (prop.Value != null)
			{
				// Swapping sides lets the non-null property drive the comparison. For example,
				// left null against right "x" becomes "x" against null, which
				// CompareWithSingleProperty reports as Different with the reverse flag inverted.
				return prop.CompareWith(me, !reverseComparison);
			}

			// Two null values count as Equal.
			return new PropertyComparisonResult(ComparisonStatus.Equal, reverseComparison, me.Name, me.Type);
		}

		// compare value single with ...
		internal static PropertyComparisonResult CompareWithSingleProperty(this Property me, Property prop, bool reverseComparison)
		{
			// The status stays LeftOnly when there is no right property at all.
			ComparisonStatus comparisonStatus = ComparisonStatus.LeftOnly;

			string[] leftValue = new string[] { me.Value.ToString() };
            string[] rightValue = new string[0];

            if (prop != null)
			{
				if (prop.Value == null)
				{
					comparisonStatus = ComparisonStatus.Different;
				}
				else
				{
					// For a string-typed PackageServerName the values go through
					// EqualStringsCaseInsensitive; all other properties use EqualValues.
					if (me.Name.Equals("PackageServerName") && me.Type.Equals(TypeCode.String))
					{
						comparisonStatus = ComparisonOperator.Equals(ComparisonOperator.EqualStringsCaseInsensitive((me.Value as string),(prop.Value as string)));
					}
					else
					{
						comparisonStatus = ComparisonOperator.Equals(ComparisonOperator.EqualValues(me.Value, prop.Value));
					}

                    // The right value is recorded only when it is present, leaving an empty array
                    // otherwise.
                    rightValue = new string[] { prop.Value.ToString() };
				}

			}

			return new PropertyComparisonResult(comparisonStatus, reverseComparison, me.Name, leftValue, rightValue,me.Type);
		}

		// compare value array with ...
		internal static PropertyComparisonResult CompareWithArrayProperty(this Property me, Property prop, bool reverseComparison)
		{
			ComparisonStatus comparisonStatus = ComparisonStatus.LeftOnly;

			IList leftList = (IList)me.Value;
			string[] leftValue = new string[leftList.Count];
			
			string[] rightValue = new string[0];
			
			for (int i = 0; i < leftList.Count; i++) 
			{
				leftValue[i] = leftList[i].ToString();
			}

            if (prop != null)
			{
				if (prop.Value == null)
				{
					comparisonStatus = ComparisonStatus.Different;
				}
				else
				{
					comparisonStatus = ComparisonStatus.Equal;
					// The right value must also be an IList, otherwise this cast throws
					// InvalidCastException.
					IList rightList = (IList)prop.Value;
					rightValue = new string[rightList.Count];
					
					for (int i = 0; i < rightList.Count; i++) 
					{
						rightValue[i] = rightList[i].ToString();
					}

					// Lists differ when their counts differ. Otherwise items are compared pairwise
					// and the first mismatch makes the result Different: [1,2] against [1,3] stops
					// at index 1.
					if (leftList.Count != rightList.Count)
					{
						comparisonStatus = ComparisonStatus.Different;
					}
					else
					{
						for (int i = 0; i < leftList.Count; ++i)
						{
							if (!ComparisonOperator.EqualValues(leftList[i],rightList[i]))
							{
								comparisonStatus = ComparisonStatus.Different;
								break;
							}
						}
					}
				}

			}

			return new PropertyComparisonResult(comparisonStatus, reverseComparison, me.Name, leftValue, rightValue,me.Type);
		}
	}

}
