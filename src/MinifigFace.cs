using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows one face expression by shifting every UV of the head mesh by the expression's atlas cell
/// times one eighth.
/// </summary>
public class MinifigFace : MonoBehaviour {
	
	/*
	 * Dictionary mapping facial expressions to their coordinates on the texture atlas. Since each face texture in the atlas is
	 * spaced 16x16 pixels apart, the actual mapping is:
	 * x : 0 -> 0, 1 -> 0.125, 2 -> 0.25, 3 -> 0.375, 4 -> 0.5, 5 -> 0.625, 6 -> 0.75, 7 -> 0.875
	 * 
	 * y : 0 -> 0, 1 -> -0.125, 2 -> -0.25, 3 -> -0.375, 4 -> -0.5, 5 -> -0.625, 6 -> -0.75, 7 -> -0.875
	 * 
	 * 
	 * The actual texture used on the fig is "minifigs.png", located in assets/textures. The texture atlas is the top 128x128
	 * pixels of the texture, which have the fig faces. You can see all the figure faces by opening minifigs.png in
	 * any image editing app such as Photoshop or GIMP.
	 * 
	 * To add a face to the MinifigFace script, simply name it in the MinifigFacialExpression enum in MinifigEnums.cs and add it
	 * to this dictionary with its corrosponding coordinates. Remember that a offset (0,0) in this dictionary is at the TOP left,
	 * but a (0,7) in texture space is at the BOTTOM left, hence why (0,0) is (0,0) in this dictionary, but (0,1) is NOT (0,-7), 
	 * rather (0,-1), for examples. (x,y) -> (x,-y).
	 * 
	 * Refer to MinifigEnums.cs and MinifigAssetLibrary.cs to see the full expanded MinifigFace mapping system.
	 */
	private static Dictionary<MinifigFacialExpression, Vector2> s_map = new Dictionary<MinifigFacialExpression, Vector2>(){
			{MinifigFacialExpression.FireFighterChief_Happy, new Vector2(0, 0)},
			{MinifigFacialExpression.FireFighterChief_Neutral, new Vector2(1, 0)},
			{MinifigFacialExpression.FireFighterChief_Blink, new Vector2(2, 0)},
			{MinifigFacialExpression.CoastGuardCapt_Neutral, new Vector2(3, 0)},
			{MinifigFacialExpression.CoastGuardCapt_Suprised, new Vector2(4, 0)},
			{MinifigFacialExpression.CoastGuardCapt_Blink, new Vector2(5, 0)},
			{MinifigFacialExpression.CoastGuardGreenBoatDriver_Neutral, new Vector2(0, 1)},
			{MinifigFacialExpression.CoastGuardGreenBoatDriver_Panic, new Vector2(1, 1)},
			{MinifigFacialExpression.CoastGuardGreenBoatDriver_Blink, new Vector2(2, 1)},
			{MinifigFacialExpression.TruckDriver_Neutral, new Vector2(3, 1)},
			{MinifigFacialExpression.TruckDriver_Panic, new Vector2(4, 1)},
			{MinifigFacialExpression.TruckDriver_Blink, new Vector2(5, 1)},
			{MinifigFacialExpression.Pilot_Happy, new Vector2(0, 2)},
			{MinifigFacialExpression.Pilot_Suprised, new Vector2(1, 2)},
			{MinifigFacialExpression.Pilot_Panic, new Vector2(2, 2)},
			{MinifigFacialExpression.Pilot_Relived, new Vector2(3, 2)},
			{MinifigFacialExpression.Pilot_Blink, new Vector2(4, 2)},
			{MinifigFacialExpression.Pilot_Smile, new Vector2(5, 2)},
			{MinifigFacialExpression.FlightOperator_Neutral, new Vector2(0, 3)},
			{MinifigFacialExpression.FlightOperator_Suprised, new Vector2(1, 3)},
			{MinifigFacialExpression.FlightOperator_Panic, new Vector2(2, 3)},
			{MinifigFacialExpression.FlightOperator_Frustrated, new Vector2(3, 3)},
			{MinifigFacialExpression.FlightOperator_Blink, new Vector2(4, 3)},
			{MinifigFacialExpression.FlightOperator_Smile, new Vector2(5, 3)},
			{MinifigFacialExpression.FlightOperator_Happy, new Vector2(6, 3)},
			{MinifigFacialExpression.RobberScar_Smile, new Vector2(0, 4)},
			{MinifigFacialExpression.RobberScar_Suprised, new Vector2(1, 4)},
			{MinifigFacialExpression.RobberScar_Blink, new Vector2(2, 4)},
			{MinifigFacialExpression.ForkliftDriver_Neutral, new Vector2(3, 4)},
			{MinifigFacialExpression.ForkliftDriver_Incredulous, new Vector2(4, 4)},
			{MinifigFacialExpression.ForkliftDriver_Happy, new Vector2(5, 4)},
			{MinifigFacialExpression.ForkliftDriver_Blink, new Vector2(6, 4)},
			{MinifigFacialExpression.Farmer_Smile, new Vector2(6, 7)},
			{MinifigFacialExpression.Farmer_Clueless, new Vector2(7, 7)},
			{MinifigFacialExpression.Farmer_Smirk, new Vector2(7, 4)},
			{MinifigFacialExpression.Farmer_Happy, new Vector2(7, 5)},
			{MinifigFacialExpression.RobberMask_Smile, new Vector2(0, 5)},
			{MinifigFacialExpression.RobberMask_Discouraged, new Vector2(1, 5)},
			{MinifigFacialExpression.RobberMask_Suprised, new Vector2(2, 5)},
			{MinifigFacialExpression.RobberMask_Mad, new Vector2(3, 5)},
			{MinifigFacialExpression.RobberMask_Scared, new Vector2(4, 5)},
			{MinifigFacialExpression.RobberMask_Dizzy, new Vector2(5, 5)},
			{MinifigFacialExpression.RobberMask_Blink, new Vector2(6, 5)},
			{MinifigFacialExpression.TowTruckDriver_Smile, new Vector2(0, 6)},
			{MinifigFacialExpression.TowTruckDriver_Wondering, new Vector2(1, 6)},
			{MinifigFacialExpression.TowTruckDriver_Suprised, new Vector2(2, 6)},
			{MinifigFacialExpression.TowTruckDriver_Panic, new Vector2(3, 6)},
			{MinifigFacialExpression.TowTruckDriver_Blink, new Vector2(4, 6)},
			{MinifigFacialExpression.TowTruckDriver_Happy, new Vector2(7, 6)},
			{MinifigFacialExpression.JetSkiEnthusiast_Neutral, new Vector2(5, 6)},
			{MinifigFacialExpression.JetSkiEnthusiast_Panic, new Vector2(6, 6)},
			{MinifigFacialExpression.RaceCarDriver_Neutral, new Vector2(0, 7)},
			{MinifigFacialExpression.RaceCarDriver_Smile, new Vector2(1, 7)},
			{MinifigFacialExpression.RaceCarDriver_Blink, new Vector2(2, 7)},
			{MinifigFacialExpression.AirportWorker_Happy, new Vector2(3, 7)},
			{MinifigFacialExpression.AirportWorker_Neutral, new Vector2(4, 7)},
			{MinifigFacialExpression.AirportWorker_Blink, new Vector2(5, 7)},
			{MinifigFacialExpression.ArcticScientist_Happy, new Vector2(7, 1)},
			{MinifigFacialExpression.ArcticScientist_Neutral, new Vector2(7, 0)},
			{MinifigFacialExpression.ArcticGreenGlasses_Happy, new Vector2(6, 2)},
			{MinifigFacialExpression.ArcticGreenGlasses_Neutral, new Vector2(6, 1)},
			{MinifigFacialExpression.ArcticGreenGlasses_Panic, new Vector2(6, 0)},
			{MinifigFacialExpression.Pilot_Smirk, new Vector2(7, 4)},
			{MinifigFacialExpression.Pilot_Angry, new Vector2(7, 3)},
			{MinifigFacialExpression.Police_Smirk, new Vector2(0, 0)},
			{MinifigFacialExpression.Police_Grin, new Vector2(1, 0)},
			{MinifigFacialExpression.Police_Gasp, new Vector2(2, 0)},
			{MinifigFacialExpression.Police_Blink, new Vector2(3, 0)},
			{MinifigFacialExpression.SwampCrookFemale_Smirk, new Vector2(0, 1)},
			{MinifigFacialExpression.SwampCrookFemale_Blink, new Vector2(1, 1)},
			{MinifigFacialExpression.SwampCrookFemale_Disgusted, new Vector2(2, 1)},
			{MinifigFacialExpression.SwampCrookFemale_Gasp, new Vector2(3, 1)},
			{MinifigFacialExpression.SwampCrookFemale_Angry, new Vector2(4, 1)},
			{MinifigFacialExpression.SwampCrookFemale_Confused, new Vector2(5, 1)},
			{MinifigFacialExpression.SwampCrookFemale_Wink, new Vector2(6, 1)},
			{MinifigFacialExpression.SwampCrookBeard_Smirk, new Vector2(0, 2)},
			{MinifigFacialExpression.SwampCrookBeard_Wink, new Vector2(1, 2)},
			{MinifigFacialExpression.SwampCrookBeard_Surprised, new Vector2(2, 2)},
			{MinifigFacialExpression.SwampCrookBeard_Angry, new Vector2(3, 2)},
			{MinifigFacialExpression.SwampCrookBeard_Gasp, new Vector2(4, 2)},
			{MinifigFacialExpression.SwampCrookBeard_Digusted, new Vector2(5, 2)},
			{MinifigFacialExpression.SwampCrookBeard_Blink, new Vector2(6, 2)},
			{MinifigFacialExpression.Rider_Smirk, new Vector2(4, 0)},
			{MinifigFacialExpression.Rider_Blink, new Vector2(5, 0)},
			{MinifigFacialExpression.Rider_Confused, new Vector2(6, 0)},
			{MinifigFacialExpression.Rider_Happy, new Vector2(7, 0)},
			{MinifigFacialExpression.Opponent_Smirk, new Vector2(0, 3)},
			{MinifigFacialExpression.Opponent_Blink, new Vector2(1, 3)},
			{MinifigFacialExpression.Opponent_Surprised, new Vector2(2, 3)},
			{MinifigFacialExpression.Opponent_Neutral, new Vector2(3, 3)},
			{MinifigFacialExpression.RaceCarDriver_Suprised, new Vector2(4, 3)},
			{MinifigFacialExpression.RaceCarDriver_Neutral2, new Vector2(5, 3)},
			{MinifigFacialExpression.RaceCarDriver_Happy, new Vector2(6, 3)},
			{MinifigFacialExpression.Foreman_Smirk, new Vector2(0, 4)},
			{MinifigFacialExpression.Foreman_Smile, new Vector2(1, 4)},
			{MinifigFacialExpression.Foreman_Neutral, new Vector2(2, 4)},
			{MinifigFacialExpression.Foreman_Blink, new Vector2(3, 4)},
			{MinifigFacialExpression.CraneDriver_Smirk, new Vector2(4, 4)},
			{MinifigFacialExpression.CraneDriver_Smile, new Vector2(5, 4)},
			{MinifigFacialExpression.CraneDriver_Blink, new Vector2(6, 4)},
			{MinifigFacialExpression.CraneDriver_Happy, new Vector2(7, 4)},
			{MinifigFacialExpression.DynamiteGuy_Smile, new Vector2(0, 5)},
			{MinifigFacialExpression.DynamiteGuy_Disgusted, new Vector2(1, 5)},
			{MinifigFacialExpression.DynamiteGuy_Blink, new Vector2(2, 5)},
			{MinifigFacialExpression.DynamiteGuy_Gasp, new Vector2(3, 5)},
			{MinifigFacialExpression.DynamiteGuy_Happy, new Vector2(4, 5)},
		};

	public MinifigFacialExpression expression; //current expression	
	/// <summary>
	/// Converts an atlas cell to a UV shift: cell (3,2) becomes (0.375, -0.25). The negative y
	/// makes row numbers grow downward from the top.
	/// </summary>
	Vector2 m_ratio = new Vector2(0.125f, -0.125f); //multiply offset by this vector to get appropriate results for the meshfilter
	MeshFilter m_filter; //mesh filter for the minifig head, used to get uvs
	Mesh m_mesh; //mesh for the minifig head, used to get uvs
	/// <summary>
	/// Kept unchanged so each shift is applied to the original UVs; offsets never add up across
	/// calls.
	/// </summary>
	Vector2[] m_template; //array holding base UV values

	void Start(){
		m_filter = gameObject.GetComponent<MeshFilter>();
		// Reading mesh here gives this object its own mesh instance, so changing UVs does not
		// alter other heads that share the asset.
		m_filter.mesh.MarkDynamic(); //optimize the mesh for frequent uv updates
		// Must be read before SetExpression, since SetUV offsets from this copy.
		m_template = m_filter.mesh.uv;
		SetExpression(expression);
	}

	void SetExpression(MinifigFacialExpression expression){
		this.expression = expression;
		// Throws if the expression has no entry in s_map.
		SetUV(s_map[expression]);
	}

	void SetUV(float u, float v){
		SetUV(new Vector2(u, v));
	}

	void SetUV(Vector2 offset){
		// A new array is built and assigned because writing into the array returned by uv would
		// not update the mesh.
		Vector2[] newUV = new Vector2[m_template.Length];
		for(int x = 0; x < m_template.Length; x++){
			newUV[x] = m_template[x] + Vector2.Scale(offset, m_ratio);
		}
		m_filter.mesh.uv = newUV;
	}
}
