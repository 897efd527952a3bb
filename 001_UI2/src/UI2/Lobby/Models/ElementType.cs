/*
 * Kinds of lobby element: None, Monsetr, Skill or Summoner.
 */
namespace UI2.Lobby.Models
{
    public enum ElementType
    {
        None,
        Monsetr,
        Skill,
        Summoner
    }
}
