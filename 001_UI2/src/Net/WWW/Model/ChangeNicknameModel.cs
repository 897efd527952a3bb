/*
 * Response that adds a Nick string to the inherited error code and text.
 */
namespace Net.WWW.Model {
    public class ChangeNicknameModel : DefaultResponseModel {
        public string Nick;
    }
}
