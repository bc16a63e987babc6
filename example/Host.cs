/*
 * Runs the plugin against the stub game for one frame. It enables the plugin and builds the
 * creature templates, then creates a player-controlled eel with full jaw charge, rightward input
 * and an upward head velocity of 30. After one Update it prints the eel's template, physics,
 * attack, AI and relationship values.
 */
#:project ../src/leflyiathan.csproj
// The host's part: Unity enables the plugin, the game starts and a safari-controlled leviathan lives one frame.
using System.Numerics;
using System.Reflection;

// OnEnable is non-public, so it is reached through reflection. It must run before the calls below
// because each stub method invokes its On delegate.
typeof(leflyiathan.Plugin).GetMethod("OnEnable", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(new leflyiathan.Plugin(), null);
StaticWorld.InitCustomTemplates();
var eel = new BigEel(new AbstractCreature(), new World()) { jawCharge = 1f, safariControlled = true, inputWithDiagonals = new Player.InputPackage { x = 1 } };
eel.mainBodyChunk.vel = new Vector2(0f, 30f);
eel.Update(true);
var prey = new RelationshipTracker.DynamicRelationship { trackerRep = new Tracker.CreatureRepresentation { representedCreature = new AbstractCreature() } };
Console.WriteLine($"{StaticWorld.creatureTemplates[CreatureTemplate.Type.BigEel.Index].waterRelationship}, gravity {eel.gravity}, buoyancy {eel.buoyancy}, attack at {eel.attackPos}, head speed {eel.mainBodyChunk.vel.Length()}, row {eel.AI.idleDestinationY}, water level {eel.room.defaultWaterLevel}, {eel.AI.UpdateDynamicRelationship(prey).type}");
