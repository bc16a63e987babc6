// Stand-in for Rain World (the game) and the hook assembly MonoMod makes from it (namespace On).
using UnityEngine;

namespace RWCustom
{
    public static class Custom
    {
        public static Vector2 DirVec(Vector2 a, Vector2 b) => (b - a).normalized;
    }
}

namespace On
{
    public static class StaticWorld
    {
        public delegate void orig_InitCustomTemplates();
        /// <summary>
        /// Unlike MonoMod's hook events, this is a plain field, so the wrapping method throws
        /// NullReferenceException when nothing has assigned it, where the game would run the
        /// original.
        /// </summary>
        public static System.Action<orig_InitCustomTemplates> InitCustomTemplates;
    }

    public static class BigEel
    {
        public delegate void orig_ctor(global::BigEel self, AbstractCreature abstractCreature, World world);
        public delegate void orig_Swim(global::BigEel self);
        public delegate void orig_Update(global::BigEel self, bool eu);
        public static System.Action<orig_ctor, global::BigEel, AbstractCreature, World> ctor;
        public static System.Action<orig_Swim, global::BigEel> Swim;
        public static System.Action<orig_Update, global::BigEel, bool> Update;
    }

    public static class BigEelAI
    {
        public delegate void orig_Update(global::BigEelAI self);
        public delegate CreatureTemplate.Relationship orig_IUseARelationshipTracker_UpdateDynamicRelationship(global::BigEelAI self, RelationshipTracker.DynamicRelationship dRelation);
        public static System.Action<orig_Update, global::BigEelAI> Update;
        public static System.Func<orig_IUseARelationshipTracker_UpdateDynamicRelationship, global::BigEelAI, RelationshipTracker.DynamicRelationship, CreatureTemplate.Relationship> IUseARelationshipTracker_UpdateDynamicRelationship;
    }
}

public class World { }
public class AbstractCreature { }
public class Player { public struct InputPackage { public int x, y; } }
public class BodyChunk { public Vector2 pos, vel; public float submersion; }
public class Tracker { public class CreatureRepresentation { public AbstractCreature representedCreature; } }
public class RelationshipTracker { public class DynamicRelationship { public Tracker.CreatureRepresentation trackerRep; } }

public class Room { public int defaultWaterLevel = 10, TileHeight = 40; }

public class CreatureTemplate
{
    public enum WaterRelationship { AirOnly, WaterOnly, Amphibious }
    public class Type { public int Index; public static Type BigEel = new Type { Index = 1 }; }
    public struct Relationship { public enum Type { Ignores, Eats } public Type type; }
    public WaterRelationship waterRelationship;
}

public static class StaticWorld
{
    public static CreatureTemplate[] creatureTemplates;

    public static void InitCustomTemplates() => On.StaticWorld.InitCustomTemplates(() => creatureTemplates = new[] { new CreatureTemplate(), new CreatureTemplate { waterRelationship = CreatureTemplate.WaterRelationship.WaterOnly } });
}

public class BigEel
{
    public Room room = new Room();
    public BigEelAI AI;
    public BodyChunk[] bodyChunks = { new BodyChunk(), new BodyChunk(), new BodyChunk() };
    public BodyChunk mainBodyChunk => bodyChunks[0];
    public float gravity = 0.9f, buoyancy = 0.95f, waterRetardationImmunity, jawCharge, jawChargeFatigue;
    public bool safariControlled;
    public Player.InputPackage? inputWithDiagonals;
    public Vector2? attackPos;

    public BigEel(AbstractCreature abstractCreature, World world)
    {
        AI = new BigEelAI { eel = this };
        // The orig handed to the hook is empty here, unlike the game's constructor, which sets the
        // creature up.
        On.BigEel.ctor((self, creature, w) => { }, this, abstractCreature, world);
    }

    public void Swim() => On.BigEel.Swim(self => { }, this);

    /// <summary>
    /// This orig only runs the AI update and Swim. The game's Update does far more.
    /// </summary>
    public void Update(bool eu) => On.BigEel.Update((self, e) => { self.AI.Update(); self.Swim(); }, this, eu);
}

public class BigEelAI
{
    public BigEel eel;
    public int idleDestinationY;

    public void Update() => On.BigEelAI.Update(self => self.idleDestinationY = self.eel.room.defaultWaterLevel - 1, this);

    public CreatureTemplate.Relationship StaticRelationship(AbstractCreature otherCreature) => new CreatureTemplate.Relationship { type = CreatureTemplate.Relationship.Type.Eats };

    public CreatureTemplate.Relationship UpdateDynamicRelationship(RelationshipTracker.DynamicRelationship dRelation) => On.BigEelAI.IUseARelationshipTracker_UpdateDynamicRelationship((self, d) => new CreatureTemplate.Relationship(), this, dRelation);
}
