/// <summary>
/// The faces on the minifig texture atlas; MinifigFace maps each to its atlas cell.
/// </summary>
public enum MinifigFacialExpression
{
	/// <summary>
	/// Values count up from 0 in declaration order and end at 105 for DynamiteGuy_Happy. Unity
	/// saves an enum field in scenes and prefabs as its number, so inserting or removing a name
	/// before the end shifts every saved face after it. New faces belong after the last one.
	/// </summary>
	FireFighterChief_Happy, FireFighterChief_Neutral, FireFighterChief_Blink, CoastGuardCapt_Neutral,
	CoastGuardCapt_Suprised, CoastGuardCapt_Blink, CoastGuardGreenBoatDriver_Neutral,
	CoastGuardGreenBoatDriver_Panic, CoastGuardGreenBoatDriver_Blink, TruckDriver_Neutral,
	/// <summary>
	/// Pilot's faces sit at 12 to 17 and again at 62 to 63, and RaceCarDriver's sit at 51 to 53 and
	/// 90 to 92, so one figure's faces are not a single run of numbers.
	/// </summary>
	TruckDriver_Panic, TruckDriver_Blink, Pilot_Happy, Pilot_Suprised, Pilot_Panic, Pilot_Relived,
	Pilot_Blink, Pilot_Smile, FlightOperator_Neutral, FlightOperator_Suprised, FlightOperator_Panic,
	FlightOperator_Frustrated, FlightOperator_Blink, FlightOperator_Smile, FlightOperator_Happy,
	RobberScar_Smile, RobberScar_Suprised, RobberScar_Blink, ForkliftDriver_Neutral,
	ForkliftDriver_Incredulous, ForkliftDriver_Happy, ForkliftDriver_Blink, Farmer_Smile,
	Farmer_Clueless, Farmer_Smirk, Farmer_Happy, RobberMask_Smile, RobberMask_Discouraged,
	RobberMask_Suprised, RobberMask_Mad, RobberMask_Scared, RobberMask_Dizzy, RobberMask_Blink,
	TowTruckDriver_Smile, TowTruckDriver_Wondering, TowTruckDriver_Suprised, TowTruckDriver_Panic,
	TowTruckDriver_Blink, TowTruckDriver_Happy, JetSkiEnthusiast_Neutral, JetSkiEnthusiast_Panic,
	RaceCarDriver_Neutral, RaceCarDriver_Smile, RaceCarDriver_Blink, AirportWorker_Happy,
	AirportWorker_Neutral, AirportWorker_Blink, ArcticScientist_Happy, ArcticScientist_Neutral,
	ArcticGreenGlasses_Happy, ArcticGreenGlasses_Neutral, ArcticGreenGlasses_Panic, Pilot_Smirk,
	Pilot_Angry, Police_Smirk, Police_Grin, Police_Gasp, Police_Blink, SwampCrookFemale_Smirk,
	SwampCrookFemale_Blink, SwampCrookFemale_Disgusted, SwampCrookFemale_Gasp, SwampCrookFemale_Angry,
	SwampCrookFemale_Confused, SwampCrookFemale_Wink, SwampCrookBeard_Smirk, SwampCrookBeard_Wink,
	SwampCrookBeard_Surprised, SwampCrookBeard_Angry, SwampCrookBeard_Gasp, SwampCrookBeard_Digusted,
	SwampCrookBeard_Blink, Rider_Smirk, Rider_Blink, Rider_Confused, Rider_Happy, Opponent_Smirk,
	Opponent_Blink, Opponent_Surprised, Opponent_Neutral, RaceCarDriver_Suprised,
	RaceCarDriver_Neutral2, RaceCarDriver_Happy, Foreman_Smirk, Foreman_Smile, Foreman_Neutral,
	Foreman_Blink, CraneDriver_Smirk, CraneDriver_Smile, CraneDriver_Blink, CraneDriver_Happy,
	DynamiteGuy_Smile, DynamiteGuy_Disgusted, DynamiteGuy_Blink, DynamiteGuy_Gasp, DynamiteGuy_Happy
}

/// <summary>
/// Where an accessory attaches; MinifigAccessory maps each to an animator bone.
/// </summary>
public enum AccessoryType
{
	/// <summary>
	/// Head is 0 and LeftFoot is 5, with the feet in the opposite order to the hands. Unity's
	/// HumanBodyBones numbers its bones otherwise (Hips is 0) and has no Body, so a cast from this
	/// enum to a bone names the wrong bone.
	/// </summary>
	Head, Body, LeftHand, RightHand, RightFoot, LeftFoot
}

/// <summary>
/// The figures whose faces the atlas holds.
/// </summary>
public enum MinifigType
{
	/// <summary>
	/// Numbered 0 to 23 in the order each figure first appears among the faces. The two enums'
	/// numbers do not line up: Pilot is 4 here, while 4 among the faces is CoastGuardCapt_Suprised.
	/// </summary>
	FireFighterChief, CoastGuardCapt, CoastGuardGreenBoatDriver, TruckDriver, Pilot, FlightOperator,
	RobberScar, ForkliftDriver, Farmer, RobberMask, TowTruckDriver, JetSkiEnthusiast, RaceCarDriver,
	AirportWorker, ArcticScientist, ArcticGreenGlasses, Police, SwampCrookFemale, SwampCrookBeard,
	Rider, Opponent, Foreman, CraneDriver, DynamiteGuy
}
