/*
 * Holds one quiz question with its id, correct answer and three wrong answers.
 */
using UnityEngine;

public class QuestionsConfigItem
{
    public int m_ID;
    public string m_Question;
    public string m_Correct;
    public string m_Wrong1;
    public string m_Wrong2;
    public string m_Wrong3;
}
