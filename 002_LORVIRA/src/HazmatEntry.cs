/// <summary>
/// Holds one hazardous material entry: an identification number, a guide number and a name, all
/// writable after construction. HazmatIndex uses -1 as the id for entries without a number.
/// </summary>
public class HazmatEntry
{
  private int id =-1;
  private int guideNumber;
  private string name;

  public HazmatEntry(int id, int guideNum, string name){
    this.id = id;
    this.guideNumber = guideNum;
    this.name = name;
    
  }


  /// <summary>
  /// Getter and setter methods for the id and name
  /// </summary>
  public int Id{
    set{
      id = value;
    }

    get{
      return id;      
    }
  }

  
  public int GuideNumber{

    set{
      guideNumber = value;
    }

    get{
      return guideNumber;
    }

  }

  public string Name{
    get{
      return name;
    }

    set{
      name = value;
    }
  }
}
