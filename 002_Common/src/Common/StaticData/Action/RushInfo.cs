/*
 * Serializable rush definition: combo seal turns, first-hit camera shake, normal and strong trail
 * and wall-hit effects, push settings, and a splash. MoveParam and RushMoveParam elements fill two
 * separate lists, so the XML element name decides which list receives each step.
 */
using System;
using System.Collections.Generic;

using Common.Types;
using Common.Logic;

using System.Xml.Serialization;

namespace Common.StaticData.Action
{
	[Serializable]
	public class RushInfo
	{
        public int SealComboActionTurn;
        public string FirstHitCameraShakeId;
        public VAHeader RushTrailEffectPath;
        public VAHeader StrongRushTrailEffectPath;
        public VAHeader RushHitWallEffectPath;
        public VAHeader StrongRushHitWallEffectPath;

        public PushInfo PushInfo = new PushInfo();

		[XmlElement("MoveParam")]
		public List<MoveParamInfo> MoveParams = new List<MoveParamInfo>();

        [XmlElement("RushMoveParam")]
		public List<MoveParamInfo> RushMoveParams = new List<MoveParamInfo>();

		public SplashInfo SplashInfo = new SplashInfo();
	}
}
