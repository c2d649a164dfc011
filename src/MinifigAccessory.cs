using UnityEngine;

public class MinifigAccessory : MonoBehaviour {

	public AccessoryType type;
	
	/// <summary>
	/// A non-humanoid animator or a rig without that bone gives a null bone, which parents the
	/// accessory to the scene root.
	/// </summary>
	public void Attach(Animator animator){
		Transform bone = animator.GetBoneTransform(GetBoneForAccessory(type));
		AttachToBone(bone);
	}
	
	/// <summary>
	/// Parent first, then reset local position, rotation and scale, so the accessory sits exactly
	/// on the bone's pivot with the bone's orientation and scale.
	/// </summary>
	public void AttachToBone(Transform bone){
	 	transform.parent = bone;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// A name with no match behaves as GetEnumFromString defines.
	/// </summary>
	public void SetTypeFromString(string typeName){
		type = typeName.GetEnumFromString<AccessoryType>();
	}
	
	/*
		* Converts from AccessoryType (the accessory's attach point) to Animator's HumanBodyBones
		* (the transform that the accessory will be attached to)
		*/
	public static HumanBodyBones GetBoneForAccessory(AccessoryType type){
		switch(type){
			case AccessoryType.Head:
				return HumanBodyBones.Head;
			case AccessoryType.Body:
				return HumanBodyBones.Spine; //attach body accessories to the spine
			case AccessoryType.LeftHand:
				return HumanBodyBones.LeftHand;
			case AccessoryType.RightHand:
				return HumanBodyBones.RightHand;
			case AccessoryType.RightFoot:
				return HumanBodyBones.RightFoot;
			case AccessoryType.LeftFoot:
				return HumanBodyBones.LeftFoot;
			// Any unlisted type falls back to the head bone rather than failing.
			default:
				return HumanBodyBones.Head;
		}
	}

}
