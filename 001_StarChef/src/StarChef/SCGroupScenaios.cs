/*
 * Customer group scenarios are numbered 0 to 6; eScenarioCount is 7, one past the last, which
 * equals the number of scenarios.
 */
namespace StarChef
{
	public enum SCGroupScenaios
	{
		eWhiteFamilyScernario = 0,
		eBlackFamilyScenario = 1,
		eCollegeGangScenario = 2,
		eMiddleAgeScenario = 3,
		eOnlyCouplesScenario = 4,
		eLadiesOnlyScenario = 5,
		eMenOnlyScenario = 6,
		eScenarioCount = 7,
	}
}
