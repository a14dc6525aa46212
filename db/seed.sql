-- First users and ULBs of a new site: no screen creates them.
INSERT INTO ulb_master (ulb_code, ulb_name) VALUES
  ('ULB001', 'Bhubaneswar'),
  ('ULB002', 'Cuttack'),
  ('ULB003', 'Puri');

INSERT INTO user_master (user_id, name, role, password, email_id) VALUES
  ('admin', 'Administrator', 'Administrator', 'admin123', 'admin@workplan.example'),
  ('cuttack', 'Cuttack', 'ULB', 'cuttack123', 'cuttack@workplan.example');
