/*
 * Holds the game's fixed configuration and its runtime progress in one lazily created singleton.
 * It covers animation clip descriptors, per-item dress colour palettes, star costs, store slots,
 * item counts, dress lock lists, character presets, scene progress, phone message state and
 * rate-us gating. Init must run before any lookup, because every table that is not built by a
 * field initializer stays null until its Init helper fills it. Item counts are saved through the
 * injected recordStateModel as a JSON array of "key,value" strings, rewritten after each change
 * and rebuilt on startup. Scene star costs combine the fixed cost tables with the completion count
 * kept in each scene's SceneProcessData.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using UnityEngine.UI;
using strange.extensions.injector.api;
using System.Text;
using System;

namespace TabTale.Zenmenia
{
    /// <summary>
    /// Used as the key of m_DressItemLock. Only Top, Bottom, Glasses, Shoes, Tattoo and Dress get
    /// lock lists there, so GetDressItemLockStatus reports false for every index in Jacket, Wings,
    /// Choker and Headdress.
    /// </summary>
    public enum DressCategory {Bottom,Shoes,Tattoo,Dress,Top,Glasses,Jacket,Wings,Choker,Headdress}

    /// <summary>
    /// Reached through Instance, which builds it with new, so the injected recordStateModel is null
    /// until something assigns it. Every member that reads or saves a record, including Init
    /// through InitItemCount, needs that property set first.
    /// </summary>
    public class GameData
    {
        [Inject]
        public GameRecordStateModel recordStateModel { get; set; }

        private static string mItemPrefix = "game_item_id_";
        /// <summary>
        /// Maps an item key of the form category_NNN to five palette codes. Every entry starts with
        /// code 0 (no colour), so the first slot of any item always shows as none. The field stays
        /// null until InitDressColorData runs, and the lookups below throw before then.
        /// </summary>
        private Dictionary<string, int[]> mDressColorConfig;
    
        /// <summary>
        /// 动画数据
        /// </summary>

        public CCAnimationData CA_Basic_Pose_01 = new CCAnimationData("pose01", "2.01", WrapMode.Once);
        /// <summary>
        /// Each descriptor pairs a clip name with a second string and a WrapMode. Several fields
        /// repeat one clip and differ only in WrapMode: face_standby appears as both
        /// CA_Makeup_face_standby and CA_Makeup_face_standby_loop, and salon_standby_01 appears as
        /// CA_Salon_Standby and CA_Salon_Standby_loop. Pick the field whose wrap mode matches
        /// whether the clip should repeat.
        /// </summary>
        public CCAnimationData CA_Basic_Pose_02 = new CCAnimationData("pose02", "2.02", WrapMode.Once);
        public CCAnimationData CA_Basic_Pose_03 = new CCAnimationData("pose03", "2.03", WrapMode.Once);
        public CCAnimationData CA_Basic_Pose_04 = new CCAnimationData("pose04", "2.04", WrapMode.Once);
        public CCAnimationData CA_Basic_Standby = new CCAnimationData("standby", "", WrapMode.Once);
        public CCAnimationData CA_Basic_Standby_01 = new CCAnimationData("standby_01", "", WrapMode.Once);
        public CCAnimationData CA_Basic_Standby_02 = new CCAnimationData("standby_02", "2.08", WrapMode.Once);


        public CCAnimationData CA_Hit_Head = new CCAnimationData("hit_head", "2.01", WrapMode.Once);
        public CCAnimationData CA_Hit_Foot_L = new CCAnimationData("hit_foot_l", "2.01", WrapMode.Once);
        public CCAnimationData CA_Hit_Foot_R = new CCAnimationData("hit_foot_r", "2.01", WrapMode.Once);

        public CCAnimationData CA_Touch = new CCAnimationData("touch", "", WrapMode.Once);

        public CCAnimationData CA_Walk = new CCAnimationData("walk", "", WrapMode.Loop);
        public CCAnimationData CA_Walk_Wan = new CCAnimationData("walk_wan", "", WrapMode.Loop);
        public CCAnimationData CA_Walk_Ti = new CCAnimationData("walk_ti", "", WrapMode.Loop);

        public CCAnimationData CA_Pose_01 = new CCAnimationData("pose_01", "pose_01", WrapMode.Once);

        public CCAnimationData CA_Dress_Bottom = new CCAnimationData("du_bottoms", "player01@du_bottoms", WrapMode.Once);
        public CCAnimationData CA_Dress_Shoes = new CCAnimationData("du_shoes", "", WrapMode.Once);
        public CCAnimationData CA_Dress_Jewelry = new CCAnimationData("du_jewelry", "player01@du_jewelry", WrapMode.Once);
        public CCAnimationData CA_Dress_Top = new CCAnimationData("du_top", "player01@du_top", WrapMode.Once);
        public CCAnimationData CA_Dress_Satisfy = new CCAnimationData("du_satisfy", "player01@du_satisfy", WrapMode.Once);
        public CCAnimationData CA_Dress_UnSatisfy = new CCAnimationData("du_unsatisfy", "player01@du_unsatisfy", WrapMode.Once);

        public CCAnimationData CA_DressBoy_Pants = new CCAnimationData("du_pants", "player02@du_pants", WrapMode.Once);
        public CCAnimationData CA_DressBoy_Shoe = new CCAnimationData("du_shoe", "", WrapMode.Once);
        public CCAnimationData CA_DressBoy_Standby = new CCAnimationData("du_standby", "", WrapMode.Once);
        public CCAnimationData CA_DressBoy_Top = new CCAnimationData("du_top", "", WrapMode.Once);
        public CCAnimationData CA_DressBoy_Satisfy = new CCAnimationData("du_satisfy", "player02@du_satisfy", WrapMode.Once);
        public CCAnimationData CA_DressBoy_UnSatisfy = new CCAnimationData("du_unsatisfy", "player02@du_unsatisfy", WrapMode.Once);

        /// <summary>
        /// The makeup eye and standby clips share their clip names and wrap modes with the CA_Spa_*
        /// fields further down. They are separate objects built from the same values.
        /// </summary>
        public CCAnimationData CA_Makeup_face_closeeyes = new CCAnimationData("face_closeeye", "", WrapMode.Once);
        public CCAnimationData CA_Makeup_face_openeyes = new CCAnimationData("face_openeye", "", WrapMode.Once);
        public CCAnimationData CA_Makeup_face_pain = new CCAnimationData("face_pain", "FG2.11", WrapMode.Once);
        public CCAnimationData CA_Makeup_face_standby = new CCAnimationData("face_standby", "", WrapMode.Once);
        public CCAnimationData CA_Makeup_face_standby_loop = new CCAnimationData("face_standby", "", WrapMode.Loop);
        public CCAnimationData CA_Makeup_face_stay = new CCAnimationData("face_stay", "", WrapMode.Loop);
        public CCAnimationData CA_Face_Still = new CCAnimationData("face_still", "", WrapMode.Loop);

        public CCAnimationData CA_Makeup_face_eyeblack_left = new CCAnimationData("face_eyeblack_left0", "", WrapMode.Once);
        public CCAnimationData CA_Makeup_face_eyeblack_right = new CCAnimationData("face_eyeblack_right0", "", WrapMode.Once);

        public CCAnimationData CA_Makeup_face_see = new CCAnimationData("face_see", "FG2.13", WrapMode.Once);
        public CCAnimationData CA_Makeup_face_hi = new CCAnimationData("face_hi", "FG2.07", WrapMode.Once);
        public CCAnimationData CA_Makeup_face_look = new CCAnimationData("face_look", "FG2.08", WrapMode.Once);
        public CCAnimationData CA_Makeup_face_happylook = new CCAnimationData("face_happylook", "FG2.06", WrapMode.Once);
        public CCAnimationData CA_Makeup_face_sing = new CCAnimationData("face_sing", "FG2.14", WrapMode.Once);

        public CCAnimationData CA_CS_Pose = new CCAnimationData("photography", "", WrapMode.Once);

        public CCAnimationData CA_Salon_Smile = new CCAnimationData("salon_standby_01","2.24", WrapMode.Once);
        public CCAnimationData CA_Salon_Look = new CCAnimationData("salon_mirror_01", "2.27", WrapMode.Once);

        public CCAnimationData CA_Salon_Standby = new CCAnimationData("salon_standby_01", "", WrapMode.Once);
        public CCAnimationData CA_Salon_Standby_loop = new CCAnimationData("salon_standby_01", "", WrapMode.Loop);
        public CCAnimationData CA_Salon_Win = new CCAnimationData("salon_win", "2.25", WrapMode.Once);
        public CCAnimationData CA_Salon_Zhaojingzi = new CCAnimationData("salon_mirror_02", "2.27", WrapMode.Once);
        public CCAnimationData CA_Salon_Zhayanjing = new CCAnimationData("salon_standby_02", "", WrapMode.Loop);
        public CCAnimationData CA_Salon_Zhayanjing_noloop = new CCAnimationData("salon_standby_02", "", WrapMode.Once);

        public CCAnimationData CA_Cover_Left = new CCAnimationData("cover_l", "", WrapMode.Loop);
        public CCAnimationData CA_Cover_Right = new CCAnimationData("cover", "", WrapMode.Loop);


        public CCAnimationData CA_FlowerGirl_StandBy = new CCAnimationData("standby", "", WrapMode.Once);
        public CCAnimationData CA_FlowerGirl_Pose3 = new CCAnimationData("pose_03", "2.33", WrapMode.Once);
        public CCAnimationData CA_FlowerGirl_Pose4 = new CCAnimationData("pose_04", "2.34", WrapMode.Once);

        public CCAnimationData CA_Groom_Dress_Standby = new CCAnimationData("du_standby", "", WrapMode.Once);
        public CCAnimationData CA_Groom_Dress_Pose_02 = new CCAnimationData("pose2", "", WrapMode.Once);

        public CCAnimationData CA_Photo_StandBy = new CCAnimationData("cover_shot", "", WrapMode.Once);

        public CCAnimationData CA_Spa_Standby = new CCAnimationData("face_standby", "", WrapMode.Once);
        public CCAnimationData CA_Spa_CloseEyes = new CCAnimationData("face_closeeye", "", WrapMode.Once);
        public CCAnimationData CA_Spa_Openeyes = new CCAnimationData("face_openeye", "", WrapMode.Once);
        public CCAnimationData CA_Spa_Standby_Loop = new CCAnimationData("face_standby", "", WrapMode.Loop);

        public CCAnimationData CA_Face_Pain = new CCAnimationData("face_pain", "2.44", WrapMode.Once);
        public CCAnimationData CA_Face_Perfume = new CCAnimationData("face_perfume", "2.43", WrapMode.Once);

        public CCAnimationData CA_Dance_001 = new CCAnimationData("dance_01", "", WrapMode.Once);
        public CCAnimationData CA_Dance_008 = new CCAnimationData("dance_08", "", WrapMode.Once);
        public CCAnimationData CA_Dance_010 = new CCAnimationData("dance_10", "", WrapMode.Once);
        public CCAnimationData CA_Coverpage_transtion = new CCAnimationData("dance_transition", "", WrapMode.Once);

        public CCAnimationData CA_Wedding_Princess_Crown_03 = new CCAnimationData("crown_03", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Princess_Crown_05 = new CCAnimationData("crown_05", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Princess_Crown_050 = new CCAnimationData("crown_050", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Princess_Crown_051 = new CCAnimationData("crown_051", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Princess_Crown_06 = new CCAnimationData("crown_06", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Princess_Crown_07 = new CCAnimationData("crown_07", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Princess_Crown_070 = new CCAnimationData("crown_070", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Princess_Crown_08 = new CCAnimationData("crown_08", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Princess_Crown_09 = new CCAnimationData("crown_09", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Princess_Crown_10 = new CCAnimationData("crown_10", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Princess_Crown_11 = new CCAnimationData("crown_11", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Princess_Crown_110 = new CCAnimationData("crown_110", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Princess_Crown_111 = new CCAnimationData("crown_111", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Princess_Crown_12 = new CCAnimationData("crown_12", "", WrapMode.Once);

        public CCAnimationData CA_Wedding_Prince_Crown_04 = new CCAnimationData("crown_04", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Prince_Crown_06 = new CCAnimationData("crown_06", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Prince_Crown_07 = new CCAnimationData("crown_07", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Prince_Crown_070 = new CCAnimationData("crown_070", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Prince_Crown_08 = new CCAnimationData("crown_08", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Prince_Crown_09 = new CCAnimationData("crown_09", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Prince_Crown_10 = new CCAnimationData("crown_10", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Prince_Crown_11 = new CCAnimationData("crown_11", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Prince_Crown_110 = new CCAnimationData("crown_110", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Prince_Crown_111 = new CCAnimationData("crown_111", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Prince_Crown_12 = new CCAnimationData("crown_12", "", WrapMode.Once);

        /// <summary>
        /// All four pet pairs are built from the same values: pose01 for dislike and pose02 for
        /// like, each played once. Only the field used tells them apart.
        /// </summary>
        public CCAnimationData CA_Wedding_Pet_DisLike = new CCAnimationData("pose01", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Pet_Like = new CCAnimationData("pose02", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Puppy_DisLike = new CCAnimationData("pose01", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Puppy_Like = new CCAnimationData("pose02", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Kitty_DisLike = new CCAnimationData("pose01", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Kitty_Like = new CCAnimationData("pose02", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Bunny_DisLike = new CCAnimationData("pose01", "", WrapMode.Once);
        public CCAnimationData CA_Wedding_Bunny_Like = new CCAnimationData("pose02", "", WrapMode.Once);

        public CCAnimationData CA_Entrance_Boy_Wait = new CCAnimationData("prom_camera_01", "", WrapMode.Once);
        public CCAnimationData CA_Entrance_Girl_HorseEnter = new CCAnimationData("prom_camera_01_horse", "", WrapMode.Once);
        public CCAnimationData CA_Entrance_Girl_HorseDown = new CCAnimationData("prom_camera_02_horse", "", WrapMode.Once);
        public CCAnimationData CA_Entrance_04 = new CCAnimationData("prom_camera_04", "", WrapMode.Once);
        public CCAnimationData CA_Entrance_05 = new CCAnimationData("prom_camera_05", "", WrapMode.Once);
        public CCAnimationData CA_Entrance_06 = new CCAnimationData("prom_camera_06", "", WrapMode.Once);
        /// <summary>
        /// The girl and boy versions of prom_camera_07 both loop and differ only in the second
        /// string.
        /// </summary>
        public CCAnimationData CA_Entrance_Girl_07 = new CCAnimationData("prom_camera_07", "entrance_character", WrapMode.Loop);
        public CCAnimationData CA_Entrance_Boy_07 = new CCAnimationData("prom_camera_07", "", WrapMode.Loop);

        /// <summary>
        /// Replaces the whole table on every call, so running Init again does not fail on duplicate
        /// keys. The keys are the strings that the lookups below receive or build.
        /// </summary>
        private void InitDressColorData()
        {
            mDressColorConfig = new Dictionary<string, int[]>();
            mDressColorConfig.Add("bottom_008",new int[]{0,1,5,6,8});
            mDressColorConfig.Add("bottom_006",new int[]{0,6,2,3,8});
            mDressColorConfig.Add("bottom_001",new int[]{0,1,4,6,7});
            mDressColorConfig.Add("bottom_004",new int[]{0,2,5,4,8});
            mDressColorConfig.Add("bottom_007",new int[]{0,5,7,4,2});
            mDressColorConfig.Add("bottom_002",new int[]{0,1,6,5,3});
            mDressColorConfig.Add("bottom_005",new int[]{0,5,1,3,8});
            mDressColorConfig.Add("bottom_003",new int[]{0,1,2,3,8});
            mDressColorConfig.Add("choker_011",new int[]{0,3,5,8,2});
            mDressColorConfig.Add("choker_006",new int[]{0,6,5,3,7});
            mDressColorConfig.Add("choker_012",new int[]{0,6,5,7,4});
            mDressColorConfig.Add("choker_010",new int[]{0,5,7,2,4});
            mDressColorConfig.Add("choker_003",new int[]{0,5,2,3,4});
            mDressColorConfig.Add("choker_009",new int[]{0,6,2,7,8});
            mDressColorConfig.Add("choker_007",new int[]{0,6,8,5,7});
            mDressColorConfig.Add("choker_002",new int[]{0,6,1,2,7});
            mDressColorConfig.Add("choker_008",new int[]{0,2,5,7,4});
            mDressColorConfig.Add("choker_005",new int[]{0,5,2,7,4});
            mDressColorConfig.Add("choker_004",new int[]{0,1,5,6,7});
            mDressColorConfig.Add("choker_001",new int[]{0,1,2,5,6});
            mDressColorConfig.Add("headdress_010",new int[]{0,5,8,1,2});
            mDressColorConfig.Add("headdress_002",new int[]{0,1,6,2,3});
            mDressColorConfig.Add("headdress_011",new int[]{0,8,6,2,5});
            mDressColorConfig.Add("headdress_003",new int[]{0,1,5,7,2});
            mDressColorConfig.Add("headdress_012",new int[]{0,4,6,5,7});
            mDressColorConfig.Add("headdress_001",new int[]{0,1,5,7,2});
            mDressColorConfig.Add("headdress_004",new int[]{0,6,2,7,4});
            mDressColorConfig.Add("headdress_006",new int[]{0,1,6,5,4});
            mDressColorConfig.Add("headdress_008",new int[]{0,1,6,5,2});
            mDressColorConfig.Add("headdress_007",new int[]{0,6,5,2,8});
            mDressColorConfig.Add("headdress_005",new int[]{0,2,6,7,4});
            mDressColorConfig.Add("headdress_009",new int[]{0,1,6,2,3});
            mDressColorConfig.Add("dress_001",new int[]{0,2,6,8,5});
            mDressColorConfig.Add("dress_003",new int[]{0,1,2,3,6});
            mDressColorConfig.Add("dress_004",new int[]{0,6,1,3,5});
            mDressColorConfig.Add("dress_012",new int[]{0,3,4,5,7});
            mDressColorConfig.Add("dress_009",new int[]{0,1,6,8,7});
            mDressColorConfig.Add("dress_008",new int[]{0,1,5,3,2});
            mDressColorConfig.Add("dress_010",new int[]{0,1,3,6,8});
            mDressColorConfig.Add("dress_005",new int[]{0,6,2,7,8});
            mDressColorConfig.Add("dress_011",new int[]{0,7,5,6,8});
            mDressColorConfig.Add("dress_002",new int[]{0,6,2,3,1});
            mDressColorConfig.Add("dress_006",new int[]{0,5,4,7,2});
            mDressColorConfig.Add("dress_007",new int[]{0,1,5,8,6});
            mDressColorConfig.Add("glass_004",new int[]{0,1,5,4,2});
            mDressColorConfig.Add("glass_005",new int[]{0,6,5,3,4});
            mDressColorConfig.Add("glass_001",new int[]{0,2,8,4,7});
            mDressColorConfig.Add("glass_009",new int[]{0,6,2,3,4});
            mDressColorConfig.Add("glass_006",new int[]{0,1,6,2,7});
            mDressColorConfig.Add("glass_012",new int[]{0,5,3,1,2});
            mDressColorConfig.Add("glass_010",new int[]{0,2,3,4,5});
            mDressColorConfig.Add("glass_007",new int[]{0,5,3,4,6});
            mDressColorConfig.Add("glass_011",new int[]{0,1,7,6,2});
            mDressColorConfig.Add("glass_008",new int[]{0,1,2,3,4});
            mDressColorConfig.Add("glass_003",new int[]{0,1,2,7,6});
            mDressColorConfig.Add("glass_002",new int[]{0,6,8,7,4});
            mDressColorConfig.Add("shoes_011",new int[]{0,6,5,7,8});
            mDressColorConfig.Add("shoes_001",new int[]{0,6,7,5,3});
            mDressColorConfig.Add("shoes_009",new int[]{0,1,2,7,8});
            mDressColorConfig.Add("shoes_002",new int[]{0,1,6,2,7});
            mDressColorConfig.Add("shoes_003",new int[]{0,5,3,2,4});
            mDressColorConfig.Add("shoes_008",new int[]{0,1,6,5,7});
            mDressColorConfig.Add("shoes_004",new int[]{0,6,5,2,7});
            mDressColorConfig.Add("shoes_005",new int[]{0,1,5,7,4});
            mDressColorConfig.Add("shoes_007",new int[]{0,1,6,3,8});
            mDressColorConfig.Add("shoes_010",new int[]{0,6,3,7,2});
            mDressColorConfig.Add("shoes_012",new int[]{0,6,2,7,4});
            mDressColorConfig.Add("shoes_006",new int[]{0,5,3,4,8});
            mDressColorConfig.Add("top_002",new int[]{0,5,1,2,8});
            mDressColorConfig.Add("top_004",new int[]{0,7,5,2,6});
            mDressColorConfig.Add("top_006",new int[]{0,1,5,2,8});
            mDressColorConfig.Add("top_008",new int[]{0,6,5,7,1});
            mDressColorConfig.Add("top_005",new int[]{0,1,3,5,6});
            mDressColorConfig.Add("top_003",new int[]{0,1,5,7,2});
            mDressColorConfig.Add("top_007",new int[]{0,1,3,5,7});
            mDressColorConfig.Add("top_001",new int[]{0,1,5,2,6});
        }

        /// <summary>
        /// Takes a raw zero-based slot, 0 to 4, for a key such as "dress_003". An unknown key
        /// leaves the code at 0 and returns the none sprite, while a known key with pIndex outside
        /// 0 to 4 throws IndexOutOfRangeException. Example: "dress_003" with slot 1 reads code 1
        /// and returns "dressup_color_red".
        /// </summary>
        public string ChangeColorBtnSpriteName(string pName, int pIndex)
        {
            int value = 0;
            if(mDressColorConfig.ContainsKey(pName))
            {
                value = mDressColorConfig[pName][pIndex];
            }

            // Codes 0 to 8 map to sprite names, and any other value also returns the none sprite.
            switch(value)
            {
                case 0: return "dressup_color_none";
                case 1: return "dressup_color_red";
                case 2: return "dressup_color_blue";
                case 3: return "dressup_color_green";
                case 4: return "dressup_color_yellow";
                case 5: return "dressup_color_purple";
                case 6: return "dressup_color_powder";
                case 7: return "dressup_color_young";
                case 8: return "dressup_color_naturals";
                default: return "dressup_color_none";
            }
        }



        /// <summary>
        /// One-based overload. colorIndex 1 to 5 becomes slot 0 to 4, so colorIndex 1 always gives
        /// the none sprite, and 0 or 6 throw for an item that has a palette.
        /// </summary>
        public string ChangeColorBtnSpriteName(CCDressItemData data, int colorIndex)
        {
            colorIndex = colorIndex-1;

            int value = 0;

            // Builds the key from the category text and a three-digit, zero-padded index. If
            // category.Get() yields "top" and itemIndex is 7, the key is "top_007". An index of
            // 1000 or more prints all its digits and cannot match any key.
            string itemName = string.Format("{0}_{1:D3}",data.category.Get(),data.itemIndex);

            if(mDressColorConfig.ContainsKey(itemName))
            {
                value = mDressColorConfig[itemName][colorIndex];
            }
            // Uses the same code-to-sprite mapping as the string overload. Both switches have to
            // change together for buttons to stay consistent.
            switch (value)
            {
                case 0: return "dressup_color_none";
                case 1: return "dressup_color_red";
                case 2: return "dressup_color_blue";
                case 3: return "dressup_color_green";
                case 4: return "dressup_color_yellow";
                case 5: return "dressup_color_purple";
                case 6: return "dressup_color_powder";
                case 7: return "dressup_color_young";
                case 8: return "dressup_color_naturals";
                default: return "dressup_color_none";
            }
        }

        /// <summary>
        /// Follows the same one-based slot and key rules as the overload above but returns a
        /// CCColorType. Example: if the category text is "top" and itemIndex is 4, then index 2
        /// reads slot 1 of {0,7,5,2,6}, which is code 7, and returns Young.
        /// </summary>
        public CCColorType GetDressColorType(CCDressItemData data, int index)
        {
            index = index - 1;

            string itemName = string.Format("{0}_{1:D3}",data.category.Get(),data.itemIndex);

            int value = 0;
            if(mDressColorConfig.ContainsKey(itemName))
            {
                value = mDressColorConfig[itemName][index];
            }

            switch(value)
            {
                case 0: return CCColorType.None;
                case 1: return CCColorType.Red;
                case 2: return CCColorType.Blue;
                case 3: return CCColorType.Green;
                case 4: return CCColorType.Yellow;
                case 5: return CCColorType.Purple;
                case 6: return CCColorType.Powder;
                case 7: return CCColorType.Young;
                // Code 8 maps to Orange here, while the sprite methods use the naturals sprite for
                // the same code.
                case 8: return CCColorType.Orange;
                default: return CCColorType.None;
            }
        }

        /// <summary>
        /// 消耗资源数据
        /// </summary>
        private Dictionary<GameItemID, int> m_ItemStar;

        //临时解锁列表（全局）
        private List<string> m_ReleaseItemList = new List<string>();

        //场景星格数据
        private Dictionary<GameSceneID, List<SceneStarValue>> m_SceneStarValue;

        //道具计数字典(如：商店中可以补充使用的道具需记录数量)
        private Dictionary<string, int> m_ItemCountDic;

        //商店购买数据
        private Dictionary<GameProductID, List<GameItemID>> m_StoreSlot;

        //记录时装物品解锁状态
        private Dictionary<DressCategory, List<int>> m_DressItemLock;

        /// <summary>
        /// Fills star costs, store slots, item counts and dress locks in that order. InitItemCount
        /// reads recordStateModel and may write to it, so the model must be assigned before Init
        /// reaches this step.
        /// </summary>
        private void InitConsumeData()
        {
            InitStarData();                   

            InitStoreData();

            InitItemCount();

            InitDressItemLock();
        }

        /// <summary>
        /// Item costs are single numbers looked up by GetItemStar. Scene costs are lists of state
        /// rows, each holding a cost per completion count, and are read by GetSceneStar.
        /// </summary>
        private void InitStarData()
        {
            m_ItemStar = new Dictionary<GameItemID, int>();
            m_ItemStar.Add(GameItemID.Clinic_Clip, 14);
            m_ItemStar.Add(GameItemID.Clinic_Spary, 14);
            m_ItemStar.Add(GameItemID.Clinic_Xray, 20);
            m_ItemStar.Add(GameItemID.Clinic_Temp, 8);
            m_ItemStar.Add(GameItemID.Clinic_Heart, 8);
            m_ItemStar.Add(GameItemID.Clinic_Inject, 8);
            m_ItemStar.Add(GameItemID.Clinic_Pill, 8);
            m_ItemStar.Add(GameItemID.Clinic_Zoom, 20);
            m_ItemStar.Add(GameItemID.spa_brush, 16);
            m_ItemStar.Add(GameItemID.spa_soap, 25);
            m_ItemStar.Add(GameItemID.spa_nozzle, 25);
            m_ItemStar.Add(GameItemID.spa_towel, 18);
            m_ItemStar.Add(GameItemID.spa_perfume, 16);

            m_SceneStarValue = new Dictionary<GameSceneID, List<SceneStarValue>>();
            // Each array is indexed by the scene's completion count. Singroom costs 13 stars at
            // count 0, then 9, 6 and 4, and stays at 4 from then on because GetSceneStar clamps to
            // the last entry.
            m_SceneStarValue.Add(GameSceneID.Singroom, new List<SceneStarValue>() { new SceneStarValue(SceneStarState.Released, new int[] { 13, 9, 6, 4 }) });
            m_SceneStarValue.Add(GameSceneID.Spa, new List<SceneStarValue>() { new SceneStarValue(SceneStarState.Released, new int[] { 13, 13, 13, 13 }) });
            m_SceneStarValue.Add(GameSceneID.HairSalon, new List<SceneStarValue>() { new SceneStarValue(SceneStarState.Released, new int[] { 18, 18, 18, 18 }) });
            // Dress has three states. Released falls from 35 to 25 after the first completion, RV
            // stays at 35, and Reward falls from 50 through 35 and 25 to 20.
            m_SceneStarValue.Add(GameSceneID.Dress, new List<SceneStarValue>()
                                                    {
                                                        new SceneStarValue(SceneStarState.Released, new int[] { 35, 25, 25, 25 }),
                                                        new SceneStarValue(SceneStarState.RV, new int[] { 35, 35, 35, 35 }),
                                                        new SceneStarValue(SceneStarState.Reward, new int[] { 50, 35, 25, 20 })
                                                    });
            // The None row is the fallback for any scene without its own entry. An unlisted scene
            // therefore costs 35, then 25, when Released, 35 under RV, and 0 under Reward because
            // this row has no Reward state.
            m_SceneStarValue.Add(GameSceneID.None, new List<SceneStarValue>()
                                                    {
                                                        new SceneStarValue(SceneStarState.Released, new int[] { 35, 25, 25, 25 }),
                                                        new SceneStarValue(SceneStarState.RV, new int[] { 35, 35, 35, 35 })
                                                    });
        }

        /// <summary>
        /// Lists item indexes per category, and GetDressItemLockStatus returns true for exactly
        /// these. Top and Bottom mark 2, 4, 6, 7 and 8; Glasses, Shoes, Tattoo and Dress also mark
        /// 10, 11 and 12.
        /// </summary>
        private void InitDressItemLock()
        {
            m_DressItemLock = new Dictionary<DressCategory, List<int>>();

			//上衣
			m_DressItemLock.Add(DressCategory.Top, new List<int>(){2,4,6,7,8});
			//下装
			m_DressItemLock.Add(DressCategory.Bottom, new List<int>(){2,4,6,7,8});
			//眼镜
			m_DressItemLock.Add(DressCategory.Glasses, new List<int>(){2,4,6,7,8,10,11,12});
			//鞋
			m_DressItemLock.Add(DressCategory.Shoes, new List<int>(){2,4,6,7,8,10,11,12});
			//纹身
			m_DressItemLock.Add(DressCategory.Tattoo, new List<int>(){2,4,6,7,8,10,11,12});
			//连衣裙
			m_DressItemLock.Add(DressCategory.Dress, new List<int>(){2,4,6,7,8,10,11,12});
        }

        /// <summary>
        /// A single product, AllItems, holds every homeplay and feed item. GetItemPruductID
        /// therefore returns AllItems for these fourteen ids and None for any other.
        /// </summary>
        private void InitStoreData()
        {
            m_StoreSlot = new Dictionary<GameProductID, List<GameItemID>>();
            List<GameItemID> list = new List<GameItemID>(){
                    GameItemID.Homeplay_Xiezi,
                    GameItemID.Homeplay_Phone,
                    GameItemID.Homeplay_Baozhi,
                    GameItemID.Homeplay_Penhu,
                    GameItemID.Homeplay_Juanzhi,
                    GameItemID.Feed_001,
                    GameItemID.Feed_002,
                    GameItemID.Feed_003,
                    GameItemID.Feed_004,
                    GameItemID.Feed_005,
                    GameItemID.Feed_006,
                    GameItemID.Feed_007,
                    GameItemID.Feed_008,
                    GameItemID.Feed_009
                };
            m_StoreSlot.Add(GameProductID.AllItems, list);
        }

        /// <summary>
        /// Serializes the whole count table as a JSON array of "key,value" strings, for example
        /// "Feed_004,1", and stores it under GameItem_Count. It runs after every count change, so
        /// each update rewrites the full list rather than one entry.
        /// </summary>
        private void SaveCount()
        {
            JsonData json = new JsonData();
            foreach (KeyValuePair<string, int> kvp in m_ItemCountDic)
            {
                string Value = string.Format("{0},{1}", kvp.Key, kvp.Value);
                json.Add(Value);
            }

            recordStateModel.SetData("GameItem_Count", json.ToJson());
        }

        /// <summary>
        /// Clears first so the Adds cannot collide with loaded keys. Only the nine feed items get a
        /// count: Feed_004, Feed_005, Feed_006 and Feed_008 start at 1 and the rest at 0. Homeplay
        /// items have no count entry, so AddTempRelease sends them to the release list.
        /// </summary>
        private void InitDefaultCount()
        {
            m_ItemCountDic.Clear();
            m_ItemCountDic.Add(GameItemID.Feed_001.ToString(), 0);
            m_ItemCountDic.Add(GameItemID.Feed_002.ToString(), 0);
            m_ItemCountDic.Add(GameItemID.Feed_003.ToString(), 0);
            m_ItemCountDic.Add(GameItemID.Feed_004.ToString(), 1);
            m_ItemCountDic.Add(GameItemID.Feed_005.ToString(), 1);
            m_ItemCountDic.Add(GameItemID.Feed_006.ToString(), 1);
            m_ItemCountDic.Add(GameItemID.Feed_007.ToString(), 0);
            m_ItemCountDic.Add(GameItemID.Feed_008.ToString(), 1);
            m_ItemCountDic.Add(GameItemID.Feed_009.ToString(), 0);
        }

        /// <summary>
        /// Rebuilds the counts from the stored string. When the parsed data is not a JSON array,
        /// the defaults are filled and saved at once, so the next load finds an array.
        /// </summary>
        public void InitItemCount()
        {
            m_ItemCountDic = new Dictionary<string, int>();
            string jsonStr = recordStateModel.GetString("GameItem_Count");
            JsonData json = JsonMapper.ToObject(jsonStr);
            if (!json.IsArray)
            {
                InitDefaultCount();
                SaveCount();
                return;
            }
            int rCount = json.Count;

            for (int i = 0; i < rCount; i++)
            {
                // ToJson on a string element returns it wrapped in quotes, so the quotes are
                // stripped before the text is split at the comma into key and count.
                string key = json[i].ToJson();
                key = key.Replace("\"",string.Empty);
                string[] array = key.Split(',');
                // Entries that do not split into exactly two parts are skipped. A non-numeric
                // count makes int.Parse throw, and a repeated key makes Add throw, which stops the
                // load partway with only the earlier entries filled.
                if (array.Length != 2) continue;
                int count = int.Parse(array[1]);
                m_ItemCountDic.Add(array[0], count);
            }
        }

        /// <summary>
        /// Scans the products in order and returns the first one whose item list contains the id.
        /// </summary>
        public GameProductID GetItemPruductID(GameItemID ID)
        {
            foreach (KeyValuePair<GameProductID, List<GameItemID>> kvp in m_StoreSlot)
            {
                if (kvp.Value.Contains(ID))
                    return kvp.Key;
            }
            return GameProductID.None;
        }        

        //获取道具的星格消耗
        public int GetItemStar(GameItemID ID)
        {
            // Items missing from the cost table cost 0 stars.
            if (m_ItemStar.ContainsKey(ID))
                return m_ItemStar[ID];
            return 0;
        }

        //清除临时解锁列表(当RV满级后调用)
        public void ClearRvRelease()
        {
            // Empties only the release list. Items handled through counts keep their counts.
            m_ReleaseItemList.Clear();
        }

        /// <summary>
        /// Uses the enum name as the key, the same form that counts and release entries use.
        /// </summary>
        public void AddTempRelease(GameItemID ID)
        {
            AddTempRelease(ID.ToString());
        }

        //添加临时解锁列表
        public void AddTempRelease(string pStr)
        {
            // An item with a count entry, such as a feed after the defaults, gains one unit and is
            // saved at once. Any other key joins the release list, at most once, so repeated calls
            // add no duplicates.
            if (m_ItemCountDic.ContainsKey(pStr))
            {
                AddItemCount(pStr, 1);            
            
            }else if (!m_ReleaseItemList.Contains(pStr))
            {
                m_ReleaseItemList.Add(pStr);            
            }
        }

        //判定道具是否通过临时算法解锁
        public bool IsTempReleased(GameItemID ID)
        {
            // Checks only the release list. Counted items never enter it, so this returns false
            // for them even after AddTempRelease.
            return m_ReleaseItemList.Contains(ID.ToString());
        }

        public bool IsTempReleased(string pStr)
        {
            return m_ReleaseItemList.Contains(pStr);
        }

        //获取场景解锁消耗的星星
        public int GetSceneStar(GameSceneID ID, SceneStarState _state = SceneStarState.Released)
        {
            // Reads the completion count for the requested scene before any fallback, and does so
            // through Instance. A scene with no SceneProcessData yet gets one created as a side
            // effect.
            int pos = Instance.GetSceneProcessData(ID).CompleteTime;
            if (!m_SceneStarValue.ContainsKey(ID))
                ID = GameSceneID.None;

            List<SceneStarValue> array = m_SceneStarValue[ID];
            // Uses the first row whose state matches, and clamps pos so that extra completions
            // keep the final price. Example: Dress under RV costs 35 at any count; Dress under
            // Reward costs 25 at count 2 and 20 at count 9.
            foreach (SceneStarValue ss in array)
            {
                if (ss.state == _state)
                {
                    int count = ss.starValue.Count;
                    if (pos >= count)
                        pos = count - 1;

                    return ss.starValue[pos];
                }
            }
            // A scene whose rows lack the requested state costs 0, as Spa does under RV or Reward.
            return 0;
        }

        //Singleton
        private static GameData _this;

        //Class Const
        public static bool TestMode = false;

        /// <summary>
        /// Creates the instance on first access. new GameData() runs only the field initializers,
        /// so callers must still assign recordStateModel and call Init.
        /// </summary>
        public static GameData Instance
        {
            get
            {
                if (_this == null)
                {
                   _this = new GameData();
                }
                return _this;
            }
        }
        
        //Class Var    
        public Dictionary<GameSceneID, SceneProcessData> m_SceneProcessData = new Dictionary<GameSceneID, SceneProcessData>();
        public bool AppIsNewInstalled { get; set; }

        public bool ShouldShowSessionStart = false;
        
		//角色
        private GameCharacterID m_CurCharaterID= GameCharacterID.Girl;
		public GameCharacterID m_SaveCharaterID;
		private string m_CharacterName;
		/// <summary>
		/// -1 marks a fan count that has not yet been read. The getters replace it with the stored
		/// value on first use.
		/// </summary>
		private int m_CharacterFans = -1;
		private int m_CharacterLastFans = -1;

        //场景
        private GameSceneID m_CurSceneID;

        public List<GameItemChildID> m_ClinicXrayFinishedChildItem = new List<GameItemChildID>();
        public List<GameItemChildID> m_ClinicWormFinishedChildItem = new List<GameItemChildID>();


        public bool canRotate = true;
        public string categoryName;

        //Class Private
        private Dictionary<GameItemID, CCButtonAniData> mButtonAniData = new Dictionary<GameItemID, CCButtonAniData>();

        private Dictionary<GameItemID, CCButtonAniData> mBedRoomAniData = new Dictionary<GameItemID, CCButtonAniData>();
        //Class func
        public void Init()
        {
            // Every step assigns new tables, and initItemsData clears mButtonAniData before
            // adding, so Init can run again without duplicate-key errors. A second call also
            // resets the pending phone message, the rate-us scene list and the loaded item counts.
            InitRoleData();
            InitMessageData();
			InitConsumeData();
            initItemsData();
            InitDressColorData();
            InitRateUsData();
        }

        #region Role
        //为Unity导出属性    
        public static GameCharacterID CurCharaterID
        {
            // Static shortcut onto the singleton's field, for callers that do not hold an
            // instance.
            get { return Instance.m_CurCharaterID; }
            set { Instance.m_CurCharaterID = value; }
        }

        public string CharacterName
        {
            get
            {
				// Loads on first use: an empty cached name triggers a read of character_name, and
				// an empty stored name becomes "Me". The cache is then never empty, so the record
				// is read at most once per instance.
				if (string.IsNullOrEmpty (m_CharacterName)) 
				{
					m_CharacterName = recordStateModel.GetString ("character_name");
					if (string.IsNullOrEmpty (m_CharacterName)) 
					{
						m_CharacterName = "Me";
					}
				}
				return m_CharacterName;
			}
            set 
			{ 
				// Skips the write when the value is unchanged. Null or empty input stores "Me", so
				// the saved name is never blank. The comparison is against the cached field, which
				// may still be unloaded if the getter has not run.
				if(m_CharacterName != value)
				{
					if(string.IsNullOrEmpty(value))
					{
						m_CharacterName = "Me";
					}
					else
					{
						m_CharacterName = value;
					}
					recordStateModel.SetData("character_name",m_CharacterName);
				}
			}
        }

        public int CharacterFans
        {
            get
            {
                // Loads from character_fans when the cache is -1. If the record itself holds -1,
                // every read goes back to the record.
                if (m_CharacterFans == -1)
                {
                    m_CharacterFans = recordStateModel.GetInt("character_fans");
                }
                return m_CharacterFans;
            }
            set
            {
                // Writes through to character_fans only when the value changes.
                if (m_CharacterFans != value)
                {
                    m_CharacterFans = value;
                    recordStateModel.SetData("character_fans", m_CharacterFans);
                }
            }
        }

        public int CharacterLastFans
        {
            get { 
				// The first read seeds this from character_fans, the same key CharacterFans uses.
				// The setter keeps the value in memory only, so a new instance starts again from
				// the stored fan count.
				if(m_CharacterLastFans == -1)
				{
                    m_CharacterLastFans = recordStateModel.GetInt("character_fans");
				}
				return m_CharacterLastFans;
			}
            set { m_CharacterLastFans = value; }
        }
        #endregion

        #region Scene

        public GameSceneID lastSceneId { get; set; }

        public GameSceneID CurSceneID
        {
            get 
            {
                // A value of None triggers derivation from Unity's loaded level name through
                // GameSceneIDExtensions.GetSceneID. Setting None explicitly is therefore replaced
                // on the next read.
                if (m_CurSceneID == GameSceneID.None)
                    m_CurSceneID = GameSceneIDExtensions.GetSceneID(Application.loadedLevelName);
                return m_CurSceneID; 
            }
            set { m_CurSceneID = value; }
        }

        public void SetCurSceneID(GameSceneID ID)
        {
            // Reads CurSceneID through its getter first, so the previous scene may be derived from
            // the level name before ID replaces it.
            lastSceneId = Instance.CurSceneID;
            CurSceneID = ID;
        }

        /// <summary>
        /// Drops all scene progress. Later lookups create new SceneProcessData objects, which also
        /// feed the completion count used by GetSceneStar.
        /// </summary>
        public void ClearSceneProcessData()
        {
            m_SceneProcessData.Clear();
        }

        public SceneProcessData GetSceneProcessData(GameSceneID ID)
        {
            // Creates the entry on demand, so the result is never null and callers change the
            // shared object directly.
            if (!m_SceneProcessData.ContainsKey(ID))
                m_SceneProcessData.Add(ID, new SceneProcessData(ID)); 
            return m_SceneProcessData[ID];
        }

        /// <summary>
        /// Both item helpers act on CurSceneID and so follow whichever scene was last set or
        /// derived.
        /// </summary>
        public bool GetCurSceneItemFinish(GameItemID pID)
        {
            return (GetSceneProcessData(CurSceneID).IsItemCompleted(pID));
        }

        public void SetCurSceneItemFinish(GameItemID pID)
        {
            GetSceneProcessData(CurSceneID).AddItem(pID);
        }

        /// <summary>
        /// Overwrites the scene's SceneValue and creates the scene's entry if it is missing.
        /// </summary>
        public void SetStatusCount(GameSceneID ID, int Count)
        {
            SceneProcessData data = GetSceneProcessData(ID);
            data.SceneValue = Count;
        }

        #endregion
        
        #region ItemData
        //物品动画数据
        private void initItemsData()
        {
            // Cleared first because AddAniData uses Dictionary.Add, which throws on a repeated id.
            mButtonAniData.Clear();
            initFeedItemsData();
            InitHomeplayItemsData();
        }

        /// <summary>
        /// Returns null for ids without animation data, so callers must check the result.
        /// </summary>
        public CCButtonAniData GetButtonAniData(GameItemID pID)
        {
            if (mButtonAniData.ContainsKey(pID))
                return mButtonAniData[pID];
            return null;
        }


        private void InitHomeplayItemsData()
        {
            // Walks the enum's numeric range inclusively. Every integer between the bounds gets an
            // entry, and any value the enum does not declare is named by its number.
            for (GameItemID id = GameItemID.Homeplay_Xiezi; id <= GameItemID.Homeplay_Juanzhi; id++)
                AddAniData(id, id.ToString(), CA_Touch);
        }

        private void initFeedItemsData()
        {
            // Same inclusive numeric walk over the feed ids, each paired with CA_Touch.
            for (GameItemID id = GameItemID.Feed_001; id <= GameItemID.Feed_009; id++)
                AddAniData(id, id.ToString(), CA_Touch);
        }
        

        /// <summary>
        /// Adds one button entry pairing an item name with a character animation. Add throws if the
        /// id already has an entry.
        /// </summary>
        private void AddAniData(GameItemID ID, string itemName, CCAnimationData data)
        {
            CCButtonAniData ani = new CCButtonAniData();
            ani.itemName = itemName;
            ani.charactor_data = data;
            mButtonAniData.Add(ID, ani);
        }

        #endregion

        #region MegData
		void InitMessageData()
		{
			// Starts with no pending message, so hasMsg is false until curMsg is set.
			_CurMsg = PhoneMsgType.None;
		}

		public bool hasMsg
        {
			get
            {
				if (_CurMsg != PhoneMsgType.None)
                {
					return true;
				}
				return false;
			}
		}


		private PhoneMsgType _CurMsg;
		public PhoneMsgType curMsg {
			get
            {
				return _CurMsg;
			}
			set
            {
				// The Clamp comparison is true only when the value lies between 100 and 199. If
				// both the new and the current value are in that range, any change is accepted;
				// otherwise the new value is taken only if it is not lower. Example: current 150,
				// set 120 is accepted; current 150, set 20 is rejected; current 20, set 150 is
				// accepted.
				if ((Mathf.Clamp((int)value, 100, 199)  == (int)value)
					&& (Mathf.Clamp((int)_CurMsg, 100, 199)  == (int)_CurMsg)) {
					_CurMsg = value;
				}
                else if( _CurMsg <= value ){
					_CurMsg = value;
				}
			}
		}

		/// <summary>
		/// Reading this consumes the message: it returns the current value and resets it to None. A
		/// second read gets None, and hasMsg turns false.
		/// </summary>
		public PhoneMsgType useCurMsg
        {
			get
            {
				PhoneMsgType rMsg = _CurMsg;
				_CurMsg = PhoneMsgType.None;
				return rMsg;
			}
		}
        #endregion

        #region Rateus
        private bool mRateUsShowed;
        private List<GameSceneID> rateusLimitId;
        private List<GameSceneID> RateusSceneList; 
        /// <summary>
        /// Seven scenes count toward the prompt, and the visited list starts empty. mRateUsShowed
        /// is not reset here and is never saved, so it lasts only as long as this instance.
        /// </summary>
        private void InitRateUsData()
        {
            rateusLimitId = new List<GameSceneID>();
            RateusSceneList = new List<GameSceneID>();
            rateusLimitId.Add(GameSceneID.MakeUp);
            rateusLimitId.Add(GameSceneID.CoverShoot);
            rateusLimitId.Add(GameSceneID.Dress_Girl);
            rateusLimitId.Add(GameSceneID.Spa);
            rateusLimitId.Add(GameSceneID.Dress_Boy);
            rateusLimitId.Add(GameSceneID.HairSalon);
            rateusLimitId.Add(GameSceneID.FaceMorph);
        }

        /// <summary>
        /// True once three distinct qualifying scenes are recorded, unless the prompt was already
        /// marked as shown.
        /// </summary>
        public bool FinishRateusShowedLimit()
        {
            if(mRateUsShowed)
            {
                return false;
            }

            if (RateusSceneList.Count >= rateusSceneNumberLimit)
            {
                return true;
            }

            return false;
        }

        private static int rateusSceneNumberLimit = 3;
        /// <summary>
        /// Ignores scenes outside the seven and scenes already listed, so the count measures
        /// distinct qualifying scenes.
        /// </summary>
        public void AddRateusSceneList(GameSceneID pSceneID)
        {
            if(rateusLimitId.Contains(pSceneID) == false)
            {
                return;
            }

            if (RateusSceneList.Contains(pSceneID))
            {
                return;
            }

            RateusSceneList.Add(pSceneID);
        }

        /// <summary>
        /// Marks the prompt as shown, so FinishRateusShowedLimit returns false for the rest of this
        /// instance's life, and empties the visited list.
        /// </summary>
        public void ClearRateusLimitData()
        {
            mRateUsShowed = true;
            RateusSceneList.Clear();
        }


        #endregion

        #region Role

        public GameCharacterTypes curRole
        {
            get { return mCurRole; }
            set { mCurRole = value; }
        }

        private GameCharacterTypes mCurRole = GameCharacterTypes.Ada;

        /// <summary>
        /// With pIsCur false, it draws from values 1 to 4, since Unity's int Random.Range excludes
        /// the maximum. It redraws until the pick is neither Ada nor the current role, then returns
        /// that role's name.
        /// </summary>
        public string CurRoleName(bool pIsCur)
        {
            if (pIsCur)
                return mCurRole.ToString();
            else
            {
                GameCharacterTypes _type = GameCharacterTypes.Ada;
                while (_type == GameCharacterTypes.Ada || _type == mCurRole)
                {
                    _type = (GameCharacterTypes)UnityEngine.Random.Range(1, 5);
                }
                return _type.ToString();
            }
        }

        
        
        private Dictionary<GameCharacterID, List<GameItemID>> mUnlikeEat;
		/// <summary>
		/// Builds the preset tables for facelift weights, skin colours, the shape-name mapping and
		/// default outfits. None of them depends on another, so their order does not matter.
		/// </summary>
		private void InitRoleData()
        {
            InitDesignFaceliftData();
            InitDesignColorInfos();
            InitMegaMapping();
            InitDesignDressInfos();
        }

        private void InitDesignDressInfos()
        {
            // One default outfit per preset, with ids in the "category_NNN" form of mDressColorConfig.
            mGameDesignDressInfos = new Dictionary<GameCharacterTypes, string[]>();
            mGameDesignDressInfos.Add(GameCharacterTypes.Ada, new string[] { "top_001", "bottom_001", "shoes_001" });
            mGameDesignDressInfos.Add(GameCharacterTypes.Bella, new string[] { "dress_001", "shoes_002" });
            mGameDesignDressInfos.Add(GameCharacterTypes.Kelly, new string[] { "top_002", "bottom_002", "shoes_003" });
            mGameDesignDressInfos.Add(GameCharacterTypes.Regina, new string[] { "dress_002", "shoes_004" });
        }

        private Dictionary<GameCharacterTypes, string[]> mGameDesignDressInfos;
        /// <summary>
        /// An unknown preset logs an error and gets an empty array rather than null.
        /// </summary>
        public string[] GameDesignDressInfos(GameCharacterTypes pTypes)
        {
            if(mGameDesignDressInfos.ContainsKey(pTypes))
            {
                return mGameDesignDressInfos[pTypes];
            }
            Debug.LogError("can't find "+ pTypes);
            return new string[0];
        }


        /// <summary>
        /// Searches every preset's outfit, so an id counts as default if any character wears it by
        /// default. For example, "shoes_002" is true because of Bella.
        /// </summary>
        public bool IsDefaultDress(string pDressId)
        {
            foreach (var kvp in mGameDesignDressInfos)
            {
                for (int i = 0; i < kvp.Value.Length; i++)
                {
                    if(kvp.Value[i] == pDressId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        private Dictionary<GameCharacterTypes, Dictionary<RoleMegaTypes, float[]>> mGameDesignFaceliftInfos;
        /// <summary>
        /// Returns the stored dictionary itself, so changes by the caller alter the preset. An
        /// unknown preset gets a new empty dictionary.
        /// </summary>
        public Dictionary<RoleMegaTypes, float[]> GameDesignFaceliftInfos(GameCharacterTypes pTypes)
        {
            if(mGameDesignFaceliftInfos.ContainsKey(pTypes))
            {
                return mGameDesignFaceliftInfos[pTypes];
            }
            Debug.LogError("can't find " + pTypes);
            return new Dictionary<RoleMegaTypes, float[]>();
        }

        private Dictionary<GameCharacterTypes, Color> mGameDesignColorInfosByColor;

        private Dictionary<GameCharacterTypes, Dictionary<RoleMegaTypes, string>> mGameDesignColorInfosByTexture;

        /// <summary>
        /// Logs and falls back to white for an unknown preset.
        /// </summary>
        public Color GameDesignSkinColorByColor(GameCharacterTypes pType)
        {
            if(mGameDesignColorInfosByColor.ContainsKey(pType))
            {
                return mGameDesignColorInfosByColor[pType];
            }
            Debug.LogError("can't find");
            return Color.white;
        }

        /// <summary>
        /// Returns null for an unknown preset, unlike the lookups above, so callers must check the
        /// result.
        /// </summary>
        public Dictionary<RoleMegaTypes, string> GameDesignSkinColorByTexture(GameCharacterTypes pType)
        {
            if (mGameDesignColorInfosByTexture.ContainsKey(pType))
            {
                return mGameDesignColorInfosByTexture[pType];
            }
            Debug.LogError("can't find");
            return null;
        }


        /// <summary>
        /// Holds three weights per facial feature. Ada's arrays are new float[3], all zeros, while
        /// Bella, Kelly and Regina put 100 in slot 0, 1 and 2 respectively.
        /// </summary>
        private void InitDesignFaceliftData()
        {
            mGameDesignFaceliftInfos = new Dictionary<GameCharacterTypes, Dictionary<RoleMegaTypes, float[]>>();
            Dictionary<RoleMegaTypes, float[]> _tempDic = null;

            _tempDic = new Dictionary<RoleMegaTypes, float[]>();
            _tempDic.Add(RoleMegaTypes.Head, new float[3]);
            _tempDic.Add(RoleMegaTypes.Eyecolor, new float[3]);
            _tempDic.Add(RoleMegaTypes.Eyebrow, new float[3]);
            _tempDic.Add(RoleMegaTypes.Eyelash, new float[3]);
            mGameDesignFaceliftInfos.Add(GameCharacterTypes.Ada, _tempDic);

            _tempDic = new Dictionary<RoleMegaTypes, float[]>();
            _tempDic.Add(RoleMegaTypes.Head, new float[] { 100, 0, 0 });
            _tempDic.Add(RoleMegaTypes.Eyecolor, new float[] { 100, 0, 0 });
            _tempDic.Add(RoleMegaTypes.Eyebrow, new float[] { 100,0,0 });
            _tempDic.Add(RoleMegaTypes.Eyelash, new float[] { 100, 0, 0 });
            mGameDesignFaceliftInfos.Add(GameCharacterTypes.Bella, _tempDic);

            _tempDic = new Dictionary<RoleMegaTypes, float[]>();
            _tempDic.Add(RoleMegaTypes.Head, new float[] { 0, 100, 0 });
            _tempDic.Add(RoleMegaTypes.Eyecolor, new float[] { 0, 100, 0 });
            _tempDic.Add(RoleMegaTypes.Eyebrow, new float[] { 0, 100, 0 });
            _tempDic.Add(RoleMegaTypes.Eyelash, new float[] { 0, 100, 0 });
            mGameDesignFaceliftInfos.Add(GameCharacterTypes.Kelly, _tempDic);

            _tempDic = new Dictionary<RoleMegaTypes, float[]>();
            _tempDic.Add(RoleMegaTypes.Head, new float[] { 0, 0, 100 });
            _tempDic.Add(RoleMegaTypes.Eyecolor, new float[] { 0, 0, 100 });
            _tempDic.Add(RoleMegaTypes.Eyebrow, new float[] { 0, 0, 100 });
            _tempDic.Add(RoleMegaTypes.Eyelash, new float[] { 0, 0, 100 });
            mGameDesignFaceliftInfos.Add(GameCharacterTypes.Regina, _tempDic);
        }

        /// <summary>
        /// Each preset gets a flat tint plus body and head texture paths, numbered 000 to 003 in
        /// the order Ada, Bella, Kelly, Regina.
        /// </summary>
        private void InitDesignColorInfos()
        {   
            mGameDesignColorInfosByColor  = new Dictionary<GameCharacterTypes, Color>();
            mGameDesignColorInfosByColor.Add(GameCharacterTypes.Ada, Color.black);
            mGameDesignColorInfosByColor.Add(GameCharacterTypes.Bella, Color.red);
            mGameDesignColorInfosByColor.Add(GameCharacterTypes.Kelly, Color.green);
            mGameDesignColorInfosByColor.Add(GameCharacterTypes.Regina, Color.blue);


            mGameDesignColorInfosByTexture = new Dictionary<GameCharacterTypes, Dictionary<RoleMegaTypes, string>>();
            Dictionary<RoleMegaTypes, string> _tempDic = null;

            _tempDic = new Dictionary<RoleMegaTypes, string>();
            _tempDic.Add(RoleMegaTypes.Body, "Skin/body_000");
            _tempDic.Add(RoleMegaTypes.Head, "Skin/head_000");
            mGameDesignColorInfosByTexture.Add(GameCharacterTypes.Ada, _tempDic ); 
            
            _tempDic = new Dictionary<RoleMegaTypes, string>();
            _tempDic.Add(RoleMegaTypes.Body, "Skin/body_001");
            _tempDic.Add(RoleMegaTypes.Head, "Skin/head_001");
            mGameDesignColorInfosByTexture.Add(GameCharacterTypes.Bella, _tempDic ); 
            
            _tempDic = new Dictionary<RoleMegaTypes, string>();
            _tempDic.Add(RoleMegaTypes.Body, "Skin/body_002");
            _tempDic.Add(RoleMegaTypes.Head, "Skin/head_002");
            mGameDesignColorInfosByTexture.Add(GameCharacterTypes.Kelly, _tempDic );

            _tempDic = new Dictionary<RoleMegaTypes, string>();
            _tempDic.Add(RoleMegaTypes.Body, "Skin/body_003");
            _tempDic.Add(RoleMegaTypes.Head, "Skin/head_003");
            mGameDesignColorInfosByTexture.Add(GameCharacterTypes.Regina, _tempDic);                      
        }

        private Dictionary<RoleMegaTypes, string> mMegaMapping;
        /// <summary>
        /// Returns the lower-cased prefix, so Head gives "head_". An unmapped type logs an error
        /// and returns an empty string.
        /// </summary>
        public string MegaMapping(RoleMegaTypes pType)
        {
            if(mMegaMapping.ContainsKey(pType))
            {
                return mMegaMapping[pType].ToLower();

            }
            Debug.LogError("can't find");
            return string.Empty;
        }

        private void InitMegaMapping()
        {
            mMegaMapping = new Dictionary<RoleMegaTypes, string>();
            mMegaMapping.Add(RoleMegaTypes.Head, "head_");
            mMegaMapping.Add(RoleMegaTypes.Eyecolor, "eyecolor_");
            mMegaMapping.Add(RoleMegaTypes.Eyebrow, "eyebrow_");
            mMegaMapping.Add(RoleMegaTypes.Eyelash, "eyelash_");
        }

        /// <summary>
        /// Every character id counts as released.
        /// </summary>
        public bool IsRoleReleased(GameCharacterID ID)
        {
            return true;
        }     


        #endregion

        #region ItemSulotData

        /// <summary>
        /// Returns -1 for items without a count entry, which separates them from items holding
        /// zero.
        /// </summary>
        public int GetItemCount(string pStr)
        {
            if (m_ItemCountDic.ContainsKey(pStr))
            {
                return m_ItemCountDic[pStr];
            }

            return -1;
        }
        /// <summary>
        /// Changes only keys that already have a count, floors the result at 0 and saves at once.
        /// Example: a count of 1 plus -3 stores 0, while an untracked key is ignored without
        /// saving.
        /// </summary>
        public void AddItemCount(string pStr, int count)
        {
            if (m_ItemCountDic.ContainsKey(pStr))
            {
                count = Mathf.Max(0, m_ItemCountDic[pStr]+count);
                m_ItemCountDic[pStr] = count;
                SaveCount();
            }
        }
      
        /// <summary>
        /// The lock table is null before Init. The method returns true only when the category has a
        /// list that contains pIndex.
        /// </summary>
        public bool GetDressItemLockStatus(DressCategory pType, int pIndex)
        {
            if (m_DressItemLock.ContainsKey(pType) && m_DressItemLock[pType].Contains(pIndex))
            {
                return true; 
            }
            return false;
        }
        #endregion





    }
}
