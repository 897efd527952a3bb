/*
 * Snapshots an actor model's renderer materials and switches them between a normal look and two
 * xray looks. The constructor copies each renderer's material list, paints team color on materials
 * using the two unit shaders, and records their original tint, outline and render queue. Most
 * later calls touch only those recorded materials. CurrentType tracks the active look: tint,
 * saturation and color animation act only in Main, ResetColor applies the values of whichever look
 * is set, and ResetMaterial reassigns the cached materials and returns to Main.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Utility;
using Common;
using Common.Types;
using Common.StaticInfo;
using DynamicInfo;

namespace Controllers
{
    public class ModelMaterialController
    {
        /// <summary>
        /// Holds values that are parsed once and shared by every controller instance.
        /// </summary>
        private class SharedData
        {
            public Color ComboActivateOutlineColor;
        }

        static SharedData _sharedData;
        
        /// <summary>
        /// A snapshot of a material's values before any change, used to restore its tint, outline
        /// and queue.
        /// </summary>
        struct MaterialInfo
        {
            public Color Color;
            public Color OutlineColor;
            public float OutlineWidth;
            public int RenderQueue;
        }

        /// <summary>
        /// The color, emissive and fresnel values that ResetColor writes for the two xray looks.
        /// </summary>
        struct XrayMaterial
        {
            public Color Color;
            public float EmissiveIntensity;
            public float FresnelStrength;
        }

        /// <summary>
        /// Only materials using one of these two shaders are recorded and team-colored.
        /// </summary>
        static readonly string ActorShaderName = "Garbevex/Unit_2";
        static readonly string AlphaMonShaderName = "Garbevex/Unit";

        static readonly string TintColorStr = "_TintColor";
        static readonly string GhostStr = "_Ghost";
        static readonly string OutlineWidthStr = "_FrameWidth";
        static readonly string OutlineColorStr = "_FrameColor";
        static readonly string TeamColorStr = "_TeamColor";

        XrayMaterial _normalXray = new XrayMaterial
        {
            Color = new Color(1, 1, 1),
            EmissiveIntensity = 0.68f,
            FresnelStrength = 0.57f,
        };

        XrayMaterial _redXray = new XrayMaterial
        {
            Color = new Color(0.94509804f, 1f, 0),
            EmissiveIntensity = 1.06f,
            FresnelStrength = 0.22f,
        };

        ActorBase _owner;

        public ActorMaterialType CurrentType { get; private set; }
        /// <summary>
        /// Each renderer's materials as read at construction, kept so that ResetMaterial can
        /// reassign them.
        /// </summary>
        Dictionary<Renderer, List<Material>> _originMaterials = new Dictionary<Renderer, List<Material>>();
        /// <summary>
        /// Keyed by material instance and holding only shader-matched materials. Membership here
        /// decides whether other methods touch a material.
        /// </summary>
        Dictionary<Material, MaterialInfo> _originMaterialInfos = new Dictionary<Material, MaterialInfo>();

        public ModelMaterialController(GameObject model, ActorBase actor, TeamType team)
        {
            // The first construction parses the combo outline color into the shared data, and
            // later instances reuse it.
            if (_sharedData == null)
            {
                _sharedData = new SharedData();
                ColorUtility.TryParseHtmlString(StaticInfoManager.Instance.ColorInfo.ComboActivateOutlineColor, out _sharedData.ComboActivateOutlineColor);
            }

            _owner = actor;
            CurrentType = ActorMaterialType.Main;            

            foreach (var renderer in model.transform.GetComponentsInChildren<Renderer>())
            {
                _originMaterials.Add(renderer, new List<Material>());
                foreach (var mat in renderer.materials)
                    _originMaterials[renderer].Add(mat);
            }

            Color myTeamColor, enemyTeamColor;
            ColorUtility.TryParseHtmlString(StaticInfoManager.Instance.ColorInfo.MyTeamColor, out myTeamColor);
            ColorUtility.TryParseHtmlString(StaticInfoManager.Instance.ColorInfo.EnemyTeamColor, out enemyTeamColor);

            foreach (var materialsPair in _originMaterials)
            {
                foreach (var material in materialsPair.Value)
                {
                    if (!material.shader.name.Equals(ActorShaderName) && !material.shader.name.Equals(AlphaMonShaderName))
                        continue;

                    // The team color is chosen by comparing the given team with the local player's
                    // team.
                    Color color = MyInfo.Instance.Team == team ? myTeamColor : enemyTeamColor;
                    material.SetColor(TeamColorStr, color);

                    _originMaterialInfos.Add(material, new MaterialInfo
                    {
                        Color = material.GetColor(TintColorStr),
                        OutlineColor = material.GetColor(OutlineColorStr),
                        OutlineWidth = material.GetFloat(OutlineWidthStr),
                        RenderQueue = material.renderQueue,
                    });
                }
            }
        }

        /// <summary>
        /// Both xray looks set the ghost value to 0.5. Plain xray removes the outline (black, width
        /// 0), while red xray uses the configured combo outline color and width. The xray color,
        /// emissive and fresnel values are written by ResetColor, not here.
        /// </summary>
        public void SetXray(bool isRed)
        {
            CurrentType = isRed ? ActorMaterialType.RedXray : ActorMaterialType.Xray;

            foreach (var info in _originMaterialInfos)
            {
                info.Key.SetFloat(GhostStr, .5f);
                if (CurrentType ==  ActorMaterialType.Xray)
                {
                    SetOutlineColor(Color.black, 0);
                }
                else
                {
                    SetOutlineColor(_sharedData.ComboActivateOutlineColor, StaticInfoManager.Instance.ColorInfo.ComboActivateOutlineWidth);
                }
            }
        }

        public void ResetMaterial()
        {
            CurrentType = ActorMaterialType.Main;
            
            foreach (var materialsPair in _originMaterials)
            {
                // Reassigning the cached arrays puts the original material instances back. The
                // ghost value is then cleared on every slot, recorded or not.
                materialsPair.Key.materials = materialsPair.Value.ToArray();

                for (int i = 0; i < materialsPair.Key.materials.Length; ++i)
                    materialsPair.Key.materials[i].SetFloat(GhostStr, 0);
            }
        }

        public void SetColor(Color color)
        {
            // Ignored outside Main, so tinting cannot override an xray look.
            if (CurrentType != ActorMaterialType.Main)
                return;

            foreach (var info in _originMaterialInfos)
            {
                SetColor(info.Key, color);                
            }
        }

        public void SetColor(Material material, Color color)
        {
            // Materials outside the snapshot are skipped. Setting the tint also restores the
            // recorded outline color and width, replacing any outline set by SetXray.
            if (!_originMaterialInfos.ContainsKey(material))
                return;

            var info = _originMaterialInfos[material];
            material.SetColor(TintColorStr, color);
            material.SetColor(OutlineColorStr, info.OutlineColor);
            material.SetFloat(OutlineWidthStr, info.OutlineWidth);
        }

        public void ResetColor()
        {
            // Walks the renderer's current material slots rather than the snapshot. In Main, only
            // recorded materials get their original tint and outline back. In either xray look,
            // every slot receives the xray values.
            foreach (var materialsPair in _originMaterials)
            {
                for (int i = 0; i < materialsPair.Key.materials.Length; ++i)
                {
                    var material = materialsPair.Key.materials[i];

                    switch (CurrentType)
                    {
                        case ActorMaterialType.Main:
                            if (!_originMaterialInfos.ContainsKey(material))
                                break;

                            var info = _originMaterialInfos[material];

                            material.SetColor(OutlineColorStr, info.OutlineColor);
                            material.SetFloat(OutlineWidthStr, info.OutlineWidth);
                            material.SetColor(TintColorStr, info.Color);
                            break;
                        case ActorMaterialType.Xray:
                            // material.color writes the shader's main color property.
                            material.color                          = _normalXray.Color;
                            material.SetFloat("_EmissiveIntensity", _normalXray.EmissiveIntensity);
                            material.SetFloat("_FresnelStrength", _normalXray.FresnelStrength);
                            break;
                        case ActorMaterialType.RedXray:
                            material.color = _redXray.Color;
                            material.SetFloat("_EmissiveIntensity", _redXray.EmissiveIntensity);
                            material.SetFloat("_FresnelStrength", _redXray.FresnelStrength);
                            break;
                        default:
                            break;
                    }

                }

            }
        }

        public void SetSaturation(float value)
        {
            // Saturation changes are ignored outside Main and reach only recorded materials.
            if (CurrentType != ActorMaterialType.Main)
                return;

            foreach (var materialsPair in _originMaterials)
            {
                foreach (var mat in materialsPair.Value)
                {
                    if (!_originMaterialInfos.ContainsKey(mat))
                        continue;

                    mat.SetFloat("_HSV_S", value);
                }
            }
        }

        public void SetOutlineColor(Color color, float width)
        {
            // Applies to every recorded material regardless of CurrentType.
            foreach (var info in _originMaterialInfos)
            {
                info.Key.SetColor(OutlineColorStr, color);
                info.Key.SetFloat(OutlineWidthStr, width);
            }
        }

        public Utility.WaitForTask ColorAnimation(Color color, float changeTime, float maintainTime, float returnTime)
        {
            Utility.WaitForTask task = new WaitForTask();

            // Outside Main, the returned task is already marked ended and nothing animates.
            // Otherwise the caller can wait on the task until the original color has returned.
            if (CurrentType != ActorMaterialType.Main)
            {
                task.IsEnd = true;
                return task;
            }

            CoroutineManager.StartCoroutine(ColorAnimationProcess(color, changeTime, maintainTime, returnTime, task));
            return task;
        }

        IEnumerator ColorAnimationProcess(Color color, float changeTime, float maintainTime, float returnTime, Utility.WaitForTask task)
        {
            float elapsedTime = 0;
            float duration = changeTime;

            // Each frame lerps from the recorded tint toward the target, and Color.Lerp clamps the
            // factor, so an overshooting last frame lands exactly on the target. Example: a
            // changeTime of 0.2 at 0.05 s frames gives factors 0.25, 0.5, 0.75 and 1. A zero time
            // skips the loop.
            while (elapsedTime < duration)
            {
                elapsedTime += Time.deltaTime;
                foreach (var info in _originMaterialInfos)
                {
                    // Leaving Main stops the updates for that frame, but the loop keeps running
                    // until its time is up.
                    if (CurrentType != ActorMaterialType.Main)
                        break;
                    SetColor(info.Key, Color.Lerp(info.Value.Color, color, elapsedTime / duration));
                }
                yield return null;
            }

            // Snaps to the target color. SetColor itself does nothing if the look has left Main.
            SetColor(color);
            yield return new WaitForSeconds(maintainTime);
            elapsedTime = 0;
            duration = returnTime;

            while (elapsedTime < duration)
            {
                elapsedTime += Time.deltaTime;
                foreach (var info in _originMaterialInfos)
                {
                    if (CurrentType != ActorMaterialType.Main)
                        break;
                    SetColor(info.Key, Color.Lerp(color, info.Value.Color, elapsedTime / duration));
                }
                yield return null;
            }

            // Restores the recorded tints at the end, unless an xray look is active.
            foreach (var info in _originMaterialInfos)
            {
                if (CurrentType == ActorMaterialType.Main)
                    SetColor(info.Key, info.Value.Color);
            }

            // Ending the task releases any caller waiting on it.
            task.IsEnd = true;
        }

        public void SetRenderQueue(int order)
        {
            foreach (var materialsPair in _originMaterials)
            {
                foreach (var mat in materialsPair.Value)
                {
                    if(!_originMaterialInfos.ContainsKey(mat))
                        continue;

                    // Offsets from the recorded queue rather than the current one, so calls never
                    // accumulate. Example: a recorded queue of 2000 with order 5 gives 2005, and a
                    // later call with 3 gives 2003, not 2008.
                    mat.renderQueue = _originMaterialInfos[mat].RenderQueue + order;
                }
            }
        }
    }
}
