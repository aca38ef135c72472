/*
 * Registers factories that build each stage and mission object on demand, and defines how those
 * objects are put together. RegisterPrefabs maps each stage and mission path to Level, Palette or
 * Hint, so the stage number is the only input that varies a layout. The palette names block kinds
 * that BlockPrefabs builds through Block, which lays out a root, an image, a shadow and a grid and
 * fills Block_Object's lists. Level assembles the fixed pieces and registers each with a
 * Static_ObjectList_Manager through Piece. Shape, Body and Trigger are the shared collider and
 * rigidbody helpers.
 */
using System.Collections.Generic;
using COMMON;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The prefabs: every stage and mission shares one generic level and palette. The marble falls through
	/// three candies into the goal; in stage 4 its path runs through the teleport pair, and in stage 5 (the
	/// level upside down) it rises through them once the gravity switch has flipped gravity. The other
	/// pieces stand to the right, where a second marble falls over the piano, the switch and the spring.
	/// </summary>
	public static partial class Scenes
	{
		/// <summary>
		/// The x of the column that holds the marble, its candies and the goal, and in stages 4 and
		/// 5 the teleports or the gravity switch.
		/// </summary>
		const float MarbleX = -3f;

		static void RegisterPrefabs()
		{
			for (int stage = 1; stage <= 5; stage++)
			{
				for (int mission = 1; mission <= 24; mission++)
				{
					// A for variable is one variable shared by all iterations, so a lambda
					// capturing stage directly would see its final value, 6; the copy binds each
					// lambda to its own stage.
					int s = stage;
					string suffix = stage + "_" + mission;
					// Five stages times 24 missions give 120 suffixes such as "4_17", each
					// registered under three paths: 360 in all, plus the magnet effect.
					Engine.RegisterPrefab("Stage_List/StageObject_" + suffix, () => Level(s));
					// Palette and Hint take no stage, so every mission gets the same palette and
					// hint.
					Engine.RegisterPrefab("Stage_List/UI_ObjectList_" + suffix, Palette);
					Engine.RegisterPrefab("Hint_Mission/Hint_" + suffix, Hint);
				}
			}
			Engine.RegisterPrefab("Effect/Magnetic", () => Go("Magnetic"));
		}

		static GameObject Hint()
		{
			GameObject root = Go("Hint");
			Hint_Controller hint = root.AddComponent<Hint_Controller>();
			for (int i = 1; i <= 2; i++) hint.m_Hint_List.Add(Go("Hint_Block_" + i, root).AddComponent<Animator>());
			return root;
		}

		static GameObject Palette()
		{
			GameObject root = Go("ObjectList");
			// The three kinds here, eL_90, eSpring and eCircle_In, are the same three that
			// BlockPrefabs builds.
			PaletteEntry(root, "Block_L", eBlockType.eL_90, 90f, new Vector2(3f, 2f));
			PaletteEntry(root, "Block_Spring", eBlockType.eSpring, 30f, new Vector2(3f, 1f));
			PaletteEntry(root, "Block_Circle", eBlockType.eCircle_In, 0f, new Vector2(4f, 4f));
			return root;
		}

		static void PaletteEntry(GameObject root, string name, eBlockType type, float angle, Vector2 grid)
		{
			UI_Block_Object entry = Go(name, root).AddComponent<UI_Block_Object>();
			entry.m_BlockType = type;
			entry.m_Angle = angle;
			entry.m_GridSize = grid;
			Buttons(entry);
		}

		/// <summary>The blocks that the palette places, by kind.</summary>
		static List<st_BlockObject> BlockPrefabs()
		{
			var list = new List<st_BlockObject>();
			// The L block's hinge starts disabled; its overlap trigger is a 0.3 by 0.3 box on the
			// image.
			list.Add(new st_BlockObject { m_Type = eBlockType.eL_90, m_Object = Engine.MakeAsset(() =>
			{
				Block_Object block = Block("Block_L_90", eBlockType.eL_90, "Untagged");
				GameObject image = block.m_Object.gameObject;
				image.AddComponent<HingeJoint2D>().enabled = false;
				image.AddComponent<Object_L>();
				Trigger(image, Shape<BoxCollider2D>(image, 0.3f, true));
				return block.gameObject;
			}) });
			list.Add(new st_BlockObject { m_Type = eBlockType.eSpring, m_Object = Engine.MakeAsset(() =>
			{
				Block_Object block = Block("Block_Spring", eBlockType.eSpring, "Untagged");
				GameObject image = block.m_Object.gameObject;
				// Spring_Base is inserted between the root and the image: m_Object, which Block
				// pointed at the image, now points at the base. The image is reparented under it
				// with its local position kept, giving root/Spring_Base/Image. The image's solid
				// 0.3 by 0.1 box is separate from the 0.15-radius circle trigger used for the
				// overlap check.
				block.m_Object = Go("Spring_Base", block.gameObject).transform;
				image.transform.SetParent(block.m_Object, false);
				image.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.1f);
				image.AddComponent<SliderJoint2D>().enabled = false;
				image.AddComponent<Object_Spring>();
				Trigger(image, Shape<CircleCollider2D>(image, 0.15f, true));
				return block.gameObject;
			}) });
			list.Add(new st_BlockObject { m_Type = eBlockType.eCircle_In, m_Object = Engine.MakeAsset(() =>
			{
				Block_Object block = Block("Block_Circle_In", eBlockType.eCircle_In, "Tag_Circle");
				GameObject image = block.m_Object.gameObject;
				// Block adds exactly one shadow renderer, so index 0 is present; unlike the L
				// block's hinge, this one is left enabled.
				Object_Cross cross = image.AddComponent<Object_Cross>();
				cross.m_Image = image.transform;
				cross.m_Shadow = block.m_ShadowRendererList[0].transform;
				cross.m_HingeJoint2D = image.AddComponent<HingeJoint2D>();
				Trigger(image, Shape<CircleCollider2D>(image, 0.15f, true));
				return block.gameObject;
			}) });
			return list;
		}

		/// <summary>A block: its root holds the collider a finger picks; its image checks overlaps.</summary>
		static Block_Object Block(string name, eBlockType type, string imageTag)
		{
			// The root is tagged Tag_Object and the image gets the tag passed in.
			// Block_Object_Image lists both the root and the image as collider transforms. Each of
			// Block_Object's lists gets one entry, which callers read back, such as the shadow at
			// index 0. Trigger relies on the Block_Object_Image added here, so it must follow
			// Block on the same image.
			GameObject root = Go(name, null, true, "Tag_Object");
			Block_Object block = root.AddComponent<Block_Object>();
			block.m_eBlockType = type;
			BoxCollider2D pick = root.AddComponent<BoxCollider2D>();
			pick.size = new Vector2(0.3f, 0.3f);
			pick.isTrigger = true;

			GameObject image = Go("Image", root, true, imageTag);
			SpriteRenderer sprite = image.AddComponent<SpriteRenderer>();
			Rigidbody2D body = image.AddComponent<Rigidbody2D>();
			body.bodyType = RigidbodyType2D.Kinematic;
			SpriteRenderer shadow = Go("Shadow", root).AddComponent<SpriteRenderer>();
			GameObject grid = Go("Grid", root);
			SpriteRenderer gridSprite = grid.AddComponent<SpriteRenderer>();

			Block_Object_Image blockImage = image.AddComponent<Block_Object_Image>();
			blockImage.m_SpriteRendererList.Add(sprite);
			blockImage.m_Parent_Block_Object = block;
			blockImage.m_ColliderTransformList.Add(root.transform);
			blockImage.m_ColliderTransformList.Add(image.transform);
			blockImage.m_GridRenderer = gridSprite;

			block.m_Object = image.transform;
			block.m_RendererList.Add(sprite);
			block.m_ShadowRendererList.Add(shadow);
			block.m_Grid = grid;
			block.m_Rigidbody2DList.Add(body);
			return block;
		}

		/// <summary>The image's overlap check runs through this trigger.</summary>
		static void Trigger(GameObject image, Collider2D collider)
		{
			// GetComponent finds the Block_Object_Image that Block added; on an image without one
			// it returns null and the Add call throws.
			image.GetComponent<Block_Object_Image>().m_TriggerList.Add(collider);
		}

		/// <summary>
		/// size is the side of a square box or the radius of a circle; any other collider type gets
		/// only isTrigger. For example, size 0.3 gives a 0.3 by 0.3 box and size 0.15 gives a
		/// circle of radius 0.15. Callers that need another box shape overwrite size on the result,
		/// as Die_Line does with 40 by 0.2.
		/// </summary>
		static T Shape<T>(GameObject go, float size, bool isTrigger) where T : Collider2D
		{
			T collider = go.AddComponent<T>();
			collider.isTrigger = isTrigger;
			BoxCollider2D box = collider as BoxCollider2D;
			if (box != null) box.size = new Vector2(size, size);
			CircleCollider2D circle = collider as CircleCollider2D;
			if (circle != null) circle.radius = size;
			return collider;
		}

		/// <summary>
		/// Every body made here is kinematic, so scripts move it and gravity and forces do not;
		/// Block's image body uses the same setting.
		/// </summary>
		static Rigidbody2D Body(GameObject go)
		{
			Rigidbody2D body = go.AddComponent<Rigidbody2D>();
			body.bodyType = RigidbodyType2D.Kinematic;
			return body;
		}

		/// <summary>
		/// Each piece is placed at (x, y) relative to the level root and appended to
		/// m_StaticObjectList in the order Level creates them.
		/// </summary>
		static Static_Object Piece(Static_ObjectList_Manager list, string name, string tag, float x, float y)
		{
			Static_Object piece = Go(name, list.gameObject, x, y, tag).AddComponent<Static_Object>();
			list.m_StaticObjectList.Add(piece);
			return piece;
		}

		static GameObject Level(int stage)
		{
			GameObject root = Go("StageObject");
			Static_ObjectList_Manager list = root.AddComponent<Static_ObjectList_Manager>();

			// up is -1 only in stage 5, which mirrors each y in the marble column. The marble
			// starts at 1.8, candies i = 1 to 3 at 1.8 - 0.6i (1.2, 0.6 and 0) and the goal at
			// -1.3. In stage 5 these become -1.8, -1.2, -0.6, 0 and 1.3. The die line at y -3 is
			// not mirrored.
			float up = stage == 5 ? -1f : 1f;
			GameObject marbleObject = Go("Marble", root, MarbleX, 1.8f * up, "Player");
			marbleObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			marbleObject.AddComponent<SpriteRenderer>();
			Body(marbleObject);
			Shape<CircleCollider2D>(marbleObject, 0.1f, false);
			Model_Marble marble = marbleObject.AddComponent<Model_Marble>();
			marble.m_Shadow_Transform = Go("Marble_Shadow", root).transform;
			marble.m_Camera_Limit_X = 3f;
			marble.m_Marble_1 = Art("Marble_1");
			marble.m_Marble_2 = Art("Marble_2");

			for (int i = 1; i <= 3; i++)
			{
				// Each effect starts inactive with a sub particle system under it; candy i is
				// given effect i, and m_CandyList keeps the order 1 to 3.
				GameObject effect = Go("Candy_Effect_" + i, root, false);
				effect.AddComponent<ParticleSystem>();
				Go("Candy_Effect_" + i + "_Sub", effect).AddComponent<ParticleSystem>();
				GameObject candy = Go("Candy_" + i, root, MarbleX, (1.8f - 0.6f * i) * up, "Tag_Star");
				Shape<CircleCollider2D>(candy, 0.1f, true);
				Object_Star star = candy.AddComponent<Object_Star>();
				star.m_Effect = effect;
				list.m_CandyList.Add(star);
			}
			Shape<CircleCollider2D>(Go("Goal", root, MarbleX, -1.3f * up, "Tag_Goal"), 0.15f, false);
			// Shape makes a 1 by 1 trigger, then the size is widened to 40 by 0.2, a strip across
			// the whole level.
			Shape<BoxCollider2D>(Go("Die_Line", root, 0f, -3f, "Tag_Die"), 1f, true).size = new Vector2(40f, 0.2f);

			// In stage 4 both pads sit at x -3, at y 0.9 and 0.7, between the first two candies at
			// 1.2 and 0.6; in other stages they stand at x 5.5, y 1.5 and 0.5.
			Static_Object teleportA = Teleport(list, "Teleport_A", stage == 4 ? MarbleX : 5.5f, stage == 4 ? 0.9f : 1.5f);
			Static_Object teleportB = Teleport(list, "Teleport_B", stage == 4 ? MarbleX : 5.5f, stage == 4 ? 0.7f : 0.5f);
			// Teleport puts exactly one body, the pad, into m_Rigidbody2DList, and the pad carries
			// Static_Object_Teleport, so index 0 reaches it; each pad then targets the other.
			Static_Object_Teleport padA = teleportA.m_Rigidbody2DList[0].GetComponent<Static_Object_Teleport>();
			Static_Object_Teleport padB = teleportB.m_Rigidbody2DList[0].GetComponent<Static_Object_Teleport>();
			padA.m_Target_Teleport = padB.transform;
			padB.m_Target_Teleport = padA.transform;

			// In stage 5 the switch is at (-3, -2.2), below the mirrored marble at -1.8; in other
			// stages it is at (6.5, 1.5). Its 0.3 by 0.1 button collider starts disabled and is
			// registered in the piece's collider list.
			Static_Object gravity = Piece(list, "GravitySwitch", "Tag_GravitySwitch", stage == 5 ? MarbleX : 6.5f, stage == 5 ? -2.2f : 1.5f);
			GameObject gravityButton = Go("Gravity_Button", gravity.gameObject);
			gravityButton.transform.localPosition = new Vector3(0f, 0.179f, 0.1f);
			BoxCollider2D gravityBox = Shape<BoxCollider2D>(gravityButton, 0.3f, true);
			gravityBox.size = new Vector2(0.3f, 0.1f);
			gravityBox.enabled = false;
			gravity.m_Collider2DList.Add(gravityBox);
			Static_Object_GravitySwitch gravitySwitch = gravityButton.AddComponent<Static_Object_GravitySwitch>();
			gravitySwitch.m_Collider = Go("Gravity_Cover", gravity.gameObject);
			gravitySwitch.m_GravityEffect = Go("Gravity_Effect", gravity.gameObject, false).AddComponent<ParticleSystem>();

			Static_Object circle = Piece(list, "Circle", "Tag_Circle", 6.5f, 0.5f);
			circle.gameObject.AddComponent<Static_Object_Circle>().m_CircleCollider2D = Shape<CircleCollider2D>(circle.gameObject, 0.2f, false);

			Static_Object domino = Piece(list, "Domino", "Tag_Domino", 5.5f, -1f);
			Static_Object_Domino row = domino.gameObject.AddComponent<Static_Object_Domino>();
			// The dominoes stand 0.2, 0.4 and 0.6 to the right of the row's origin, each with its
			// own kinematic body and a 0.05 by 0.05 box.
			for (int i = 1; i <= 3; i++)
			{
				GameObject piece = Go("Domino_" + i, domino.gameObject, 0.2f * i, 0f);
				domino.m_Rigidbody2DList.Add(Body(piece));
				Shape<BoxCollider2D>(piece, 0.05f, false);
				piece.AddComponent<Static_Object_Domino_Object>();
				row.m_DominoList.Add(piece.transform);
			}

			// The second marble and the piano, switch and spring below it share x 3.5, at y 1.4,
			// 0.8, 0.1 and -0.5.
			Static_Object second = Piece(list, "Static_Marble", "Tag_Marble", 3.5f, 1.4f);
			second.m_Rigidbody2DList.Add(Body(second.gameObject));
			Shape<CircleCollider2D>(second.gameObject, 0.1f, false);
			second.gameObject.AddComponent<Static_Object_Marble>();

			Static_Object piano = Piece(list, "Piano", "Tag_Piano", 3.5f, 0.8f);
			Static_Object_Piano keys = piano.gameObject.AddComponent<Static_Object_Piano>();
			GameObject key = Go("Piano_1", piano.gameObject);
			Shape<BoxCollider2D>(key, 0.3f, true).size = new Vector2(0.3f, 0.1f);
			Static_Piano_Button pianoButton = key.AddComponent<Static_Piano_Button>();
			pianoButton.m_Color = new Color(1f, 0.5f, 0.5f, 1f);
			// The key's particle object starts inactive and is shared by the key button and the
			// piano's particle list.
			pianoButton.m_Particle = Go("Piano_1_Particle", piano.gameObject, false);
			keys.m_PianoList.Add(key.AddComponent<SpriteRenderer>());
			keys.m_PianoParticleList.Add(pianoButton.m_Particle);

			Static_Object switchPiece = Piece(list, "Switch", "Tag_Switch", 3.5f, 0.1f);
			Static_Object_Switch_Object switchObject = switchPiece.gameObject.AddComponent<Static_Object_Switch_Object>();
			switchObject.m_Point = Go("Switch_Point", switchPiece.gameObject);
			GameObject switchBody = Go("Switch_Body", switchPiece.gameObject);
			switchPiece.m_Rigidbody2DList.Add(Body(switchBody));
			switchBody.AddComponent<HingeJoint2D>();
			GameObject switchButton = Go("Switch_Button", switchPiece.gameObject);
			// The button sits 0.13 above the switch with its box disabled, and the button and the
			// switch object hold references to each other.
			switchButton.transform.localPosition = new Vector3(0f, 0.13f, 0.1f);
			BoxCollider2D switchBox = Shape<BoxCollider2D>(switchButton, 0.3f, true);
			switchBox.size = new Vector2(0.3f, 0.1f);
			switchBox.enabled = false;
			Static_Object_Switch button = switchButton.AddComponent<Static_Object_Switch>();
			button.m_SwitchObject = switchObject;
			button.m_Collider = Go("Switch_Cover", switchPiece.gameObject);
			switchObject.m_Static_Object_Switch = button;

			Static_Object spring = Piece(list, "Spring", "Untagged", 3.5f, -0.5f);
			// The fixed spring repeats the placeable spring's Spring_Base and body nesting; its
			// slider starts disabled, and m_isStatic is set only here.
			GameObject springBody = Go("Spring_Body", Go("Spring_Base", spring.gameObject));
			spring.m_Rigidbody2DList.Add(Body(springBody));
			springBody.AddComponent<SliderJoint2D>().enabled = false;
			Shape<BoxCollider2D>(springBody, 0.3f, false).size = new Vector2(0.4f, 0.1f);
			springBody.AddComponent<Object_Spring>().m_isStatic = true;
			return root;
		}

		/// <summary>A teleport pad: its holder goes inactive when the pad has shrunk away.</summary>
		static Static_Object Teleport(Static_ObjectList_Manager list, string name, float x, float y)
		{
			// The pad hangs under a holder under the piece. Scaled to 0.8, its 0.1-radius trigger
			// covers 0.08 in the holder's space, and its body is the only one added, at index 0.
			Static_Object piece = Piece(list, name, "Tag_Teleport", x, y);
			GameObject pad = Go(name + "_Pad", Go(name + "_Holder", piece.gameObject));
			pad.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
			piece.m_Rigidbody2DList.Add(Body(pad));
			Shape<CircleCollider2D>(pad, 0.1f, true);
			pad.AddComponent<Static_Object_Teleport>();
			return piece;
		}
	}
}
