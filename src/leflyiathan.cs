/*
 * Lets the big eel leave water and move through air, using Rain World hooks registered when the
 * plugin is enabled. The eel's template is switched to amphibious, and its gravity and buoyancy
 * are zeroed. Speed outside water is damped, and jaw-charge swimming is driven by a target point.
 * The AI runs as if the whole room were water, and prey relationships skip the dynamic tracker
 * logic.
 */
using BepInEx;
using RWCustom;
using System;
using System.Security.Permissions;
using UnityEngine;
using On;
using System.Linq;

namespace leflyiathan
{
    [BepInPlugin("d596de70-746a-480d-88d8-18028645190c.leflyiathan", "leflyiathan", "1.0.0")]
    public partial class Plugin : BaseUnityPlugin
    {


        private void OnEnable()
        {
            On.StaticWorld.InitCustomTemplates += StaticWorld_InitCustomTemplates;
            On.BigEel.ctor += BigEel_ctor;
            On.BigEel.Swim += BigEel_Swim;
            On.BigEel.Update += BigEel_Update;
            On.BigEelAI.Update += BigEelAI_Update;
            On.BigEelAI.IUseARelationshipTracker_UpdateDynamicRelationship += BigEelAI_IUseARelationshipTracker_UpdateDynamicRelationship;
        }

        public static void StaticWorld_InitCustomTemplates(On.StaticWorld.orig_InitCustomTemplates orig)
        {
            orig();
            // Runs after orig because orig fills the creatureTemplates table that this line edits.
            StaticWorld.creatureTemplates[CreatureTemplate.Type.BigEel.Index].waterRelationship = CreatureTemplate.WaterRelationship.Amphibious;
        }

        public static void BigEel_ctor(On.BigEel.orig_ctor orig, global::BigEel self, AbstractCreature abstractCreature, World world)
        {
            orig(self, abstractCreature, world);
            self.gravity = 0f;
            self.buoyancy = 0f;
        }

        public static void BigEel_Swim(On.BigEel.orig_Swim orig, global::BigEel self)
        {
            orig(self);
            // Under safari control with a direction held, a missing attack target is placed 240
            // units (20 × 12) along the input while the jaw is charging.
            if (self.safariControlled && self.inputWithDiagonals != null && (self.inputWithDiagonals.Value.x != 0 || self.inputWithDiagonals.Value.y != 0))
            {
                if (self.attackPos == null && self.jawCharge > 0f)
                {
                    self.attackPos = self.mainBodyChunk.pos + new Vector2(self.inputWithDiagonals.Value.x, self.inputWithDiagonals.Value.y) * 20f * 12f;
                }
            }
            if (self.attackPos != null && self.jawCharge > 0f)
            {
                // Strength is 0 at 400 units or more from the target and 1 at 150 or less. It is
                // scaled by remaining fatigue and by how well the body lines up with the target, a
                // dot product of -1..1 mapped to 0..1.
                float chargeStr = Mathf.InverseLerp(400f, 150f, Vector2.Distance(self.mainBodyChunk.pos, self.attackPos.Value)) * (1f - self.jawChargeFatigue) * Mathf.InverseLerp(-1f, 1f, Vector2.Dot((self.bodyChunks[1].pos - self.mainBodyChunk.pos).normalized, (self.bodyChunks[1].pos - self.attackPos.Value).normalized));
                // When submersion×strength is 1 the factor is 0.9/0.9 = 1, so speed is kept; when
                // it is 0 the speed is cut to 90%.
                self.mainBodyChunk.vel *= 0.9f / Mathf.Lerp(1f, 0.9f, self.mainBodyChunk.submersion * chargeStr);
                self.bodyChunks[1].vel *= 0.9f / Mathf.Lerp(1f, 0.9f, self.bodyChunks[1].submersion * chargeStr);
                Vector2 direction = Custom.DirVec(self.attackPos.Value, self.mainBodyChunk.pos);
                for (int i = 2; i < self.bodyChunks.Length; i++)
                {
                    // Pushes the remaining chunks away from the target in proportion to how far
                    // they are out of water, divided by 0.7i+0.9, so chunk 2 gets 1/2.3.
                    self.bodyChunks[i].vel += direction * chargeStr * (1f - self.bodyChunks[i].submersion) * 0.5f / Mathf.Lerp(i, 3f, 0.3f);
                }
            }
        }
        public static void BigEel_Update(On.BigEel.orig_Update orig, global::BigEel self, bool eu)
        {
            orig(self, eu);
            foreach (BodyChunk bodyChunk in self.bodyChunks)
            {
                // Underwater the factor is 1. Out of water, chunks slower than 11 also keep factor
                // 1. At speed 14 the inner weight is √(1/4) = 0.5, halfway between
                // waterRetardationImmunity and 1.
                bodyChunk.vel *= Mathf.Lerp(Mathf.Lerp(self.waterRetardationImmunity, 1f, Mathf.Pow(1f / Mathf.Max(1f, bodyChunk.vel.magnitude - 10f), 0.5f)), 1f, bodyChunk.submersion);
            }
        }

        public static void BigEelAI_Update(On.BigEelAI.orig_Update orig, global::BigEelAI self)
        {
            int waterLevel = self.eel.room.defaultWaterLevel;
            // Sets the water line to the room top so the AI treats every tile as water, then puts
            // the real level back after orig.
            self.eel.room.defaultWaterLevel = self.eel.room.TileHeight;
            orig(self);
            self.eel.room.defaultWaterLevel = waterLevel;
        }

        public static global::CreatureTemplate.Relationship BigEelAI_IUseARelationshipTracker_UpdateDynamicRelationship(On.BigEelAI.orig_IUseARelationshipTracker_UpdateDynamicRelationship orig, global::BigEelAI self, global::RelationshipTracker.DynamicRelationship dRelation)
        {
            global::CreatureTemplate.Relationship result = self.StaticRelationship(dRelation.trackerRep.representedCreature);
            // Food targets keep their static Eats relationship and skip the tracker's dynamic
            // update.
            if (result.type == CreatureTemplate.Relationship.Type.Eats)
            {
                return result;
            }
            return orig(self, dRelation);
        }

    }

    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "leflyiathan";
        public const string PLUGIN_NAME = "leflyiathan";
        public const string PLUGIN_VERSION = "1.0.0";
    }
}
