/// <summary>
/// Told by SectionObject when the role enters or leaves a section.
/// </summary>
public interface ISectionNotify
{
    void onEnterSection(uint sectionId);

    void onLeaveSection(uint sectionId);
}
