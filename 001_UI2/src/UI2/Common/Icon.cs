/*
 * UI icon that records an id and shows the matching monster or skill art, using either or both of
 * an Image and a RawImage assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UI2.Common
{

#pragma warning disable 168

    public class Icon : UIBehaviour
    {

        [SerializeField]
        protected Image _image;
        [SerializeField]
        protected RawImage _rawImag;

        private int _id;
        public int Id { get { return _id; } }

        /// <summary>
        /// Each Icon creates its own LoadAllSprite instance.
        /// </summary>
        protected LoadAllSprite _loadAllSprite = new LoadAllSprite();

        public virtual void OnSet(int id, bool isGray = false)
        {
            _id = id;
            // Gray mode only swaps the Image sprite and leaves any RawImage texture unchanged;
            // otherwise the RawImage gets the Monster_ texture for the id.
            if (isGray)
            {
                if (_image != null)
                {
                    _image.sprite = _loadAllSprite.GetMonsterOrSkillAtlas_Gray(id);
                }
            }
            else
            {
                if (_rawImag != null)
                {
                    _rawImag.texture = _loadAllSprite.GetMonsterTexture("Monster_" + id);
                }

                if (_image != null)
                {
                    _image.sprite = _loadAllSprite.GetMonsterOrSkillAtlas(id);
                }
            }
        }
    }
}
