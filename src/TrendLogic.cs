/*
 * Classifies a series of readings as increasing, decreasing or steady by comparing the mean of its
 * first half with the mean of its second half, skipping elements equal to the invalid marker; if
 * either half has no valid element, the result is INVALID.
 */
namespace TorvoTro
{
	class TrendLogic
	{
		private const long classId = 45;

		public const int INVALID = 0,
						 INCREASING = 1,
						 DECREASING = 2,
						 STEADY = 3;

		public TrendLogic()
		{

		}

		/// <summary>
		/// A change counts only when it strictly exceeds sigChange: half means of 10 and 12 with a
		/// sigChange of 2 give STEADY.
		/// </summary>
		public int CalculateTrend(double[] dataArray, double sigChange, double invalid)
		{ 
			
			int i;
			double avgFirstHalf, avgSecondHalf, validElements;
			int retVal = STEADY;

			validElements = 0;
			avgFirstHalf = 0;

			// = Calculate average of first half of data =
			for (i = 0; i < (dataArray.Length/2); i++)
			{
				if (dataArray[i] != invalid)
				{
					avgFirstHalf += dataArray[i];
					validElements++;
				}
			}
			// An array with fewer than two elements leaves the first half empty, so it yields
			// INVALID.
			if (validElements > 0)
				avgFirstHalf = avgFirstHalf/validElements;
			else
				retVal = INVALID;
		

			// = Calculate average of second half of data =
			validElements = 0;
			avgSecondHalf = 0;
			// For an odd length, the middle element falls in this half: with length 5, indices 0–1
			// are compared against 2–4.
			for (i = (dataArray.Length/2); i < dataArray.Length; i++)
			{
				if (dataArray[i] != invalid)
				{
					avgSecondHalf += dataArray[i];
					validElements++;
				}
			}
			if (validElements > 0)
				avgSecondHalf = avgSecondHalf/validElements;
			else
				retVal = INVALID;

			// = Insufficent data? =
			if (retVal == INVALID)
				return INVALID;

			// = Determine whether it has increased, decreased or remained steady =
			if ((avgSecondHalf - avgFirstHalf) > sigChange)
				return INCREASING ;

			else if ((avgSecondHalf - avgFirstHalf) < (sigChange * -1))
				return DECREASING ;

			else
				return STEADY;

		}
		
	}
}
