/*
 * Holds the chapter, level-name and story keys that EndStoryController hands to its label
 * localizers.
 */
using UnityEngine;
using AutoLocalization;


public class DataStory : UILocalizer 
{
	public LocalizedTextKey strChapter;
	public LocalizedTextKey strNameLevel;
	public LocalizedTextKey strStory;
}
