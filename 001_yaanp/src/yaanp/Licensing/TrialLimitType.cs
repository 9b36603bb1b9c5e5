/*
 * Kinds of trial limit; Runtime_Minutes implicitly takes the value 1.
 */
namespace yaanp.Licensing
{
	internal enum TrialLimitType
	{
		Trial_Days = 0,
		Runtime_Minutes
	}
}
